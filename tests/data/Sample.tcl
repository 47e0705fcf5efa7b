  set mom_sys_rapid_code                  "0"
  set mom_sys_circle_code(CLW)            "2"
  set mom_sys_program_stop_code           "0"

proc PB_start_of_program { } {
   PB_CMD_init_variables
   MOM_set_seq_off
}

proc MOM_start_of_path { } {
   global mom_tool_number
   PB_CMD_init_variables
   PB_CMD_output_tool $mom_tool_number
   if { [PB_CMD__check_block_x] } {
      MOM_do_template rapid_move
   }
}

proc MOM_end_of_program { } {
   MOM_do_template end_of_program
}

proc PB_CMD_init_variables { } {
   set ::mom_sys_rapid_code "0"
}

proc PB_CMD_output_tool { } {
   MOM_output_literal "T"
}

proc PB_CMD__check_block_x { } {
   return 1
}

proc MOM_drill_text { } {
   MOM_output_literal "drill"
}
