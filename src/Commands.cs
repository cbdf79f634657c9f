/*
 * Integer codes for client commands (C_) and for server messages and errors (M_), shared as
 * constants.
 */
using UnityEngine;


public class Commands
{
    //normal local codes for the clients
    public const int C_NONE = 0;
    public const int C_CONNECT = 199;
    public const int C_LOGIN = 2;
    public const int C_HTBT = 3;
    public const int C_TABLELIST = 4;
    public const int C_TABLEDETAIL = 6;
    public const int C_MOVE = 7;
    public const int C_LOGOUT = 15;


    //extended commands
    public const int M_LEAVETABLE = 9;

    /// <summary>
    /// The change-password command code, followed by its message code.
    /// </summary>
    public const int C_CHANGE_PASSWORD = 53;
    public const int M_CHANGE_PASSWORD = 1;

    // Error message from server_button_change_password
    public const int M_INVALID_OLD_PASSWORD = 42;
    public const int M_MISMATCH_NEW_REPEAT_PASSWORD = 40;

}
