# Stand-in for a layer of the Post Configurator library that NX ships: Fanuc.
set mom_sys_controller "Fanuc"
