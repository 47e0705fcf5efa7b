# Stand-in for a layer of the Post Configurator library that NX ships: Sinumerik 840D.
set mom_sys_controller "Sinumerik 840D"
