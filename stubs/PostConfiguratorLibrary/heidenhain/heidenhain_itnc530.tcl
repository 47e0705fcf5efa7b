# Stand-in for a layer of the Post Configurator library that NX ships: Heidenhain iTNC 530.
set mom_sys_controller "Heidenhain iTNC 530"
