# GUI_PC.tcl: the UI layer of a post imported from Post Builder.
# splm_rapid_properties holds a block of commands per event, empty by default;
# PB_Imported_Connect_UI.tcl fills them with the custom commands of the old post.
# Each block runs ahead of its event.

LIB_GE_CREATE_obj splm_rapid_properties {
    splm_pgmst_before      {}
    splm_sop_before        {}
    splm_toolchange_before {}
    splm_inimov_before     {}
    splm_firstmov_before   {}
    splm_eop_before        {}
    splm_pgmend_before     {}
}

foreach {event property} {
    MOM_start_of_program splm_pgmst_before
    MOM_start_of_path    splm_sop_before
    MOM_tool_change      splm_toolchange_before
    MOM_initial_move     splm_inimov_before
    MOM_first_move       splm_firstmov_before
    MOM_end_of_path      splm_eop_before
    MOM_end_of_program   splm_pgmend_before
} {
    LIB_GE_command_buffer_edit_prepend $event [list LIB_CONF_do_prop_custom_proc splm_rapid_properties $property]
}
