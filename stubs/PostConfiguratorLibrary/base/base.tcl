# Stand-in for the base layer of the Post Configurator library that NX ships.
set mom_sys_rapid_code "0"
set mom_sys_linear_code "1"

proc MOM_start_of_program { } {
   MOM_output_literal "%"
}
