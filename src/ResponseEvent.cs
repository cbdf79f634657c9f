/*
 * Event arguments that carry a single response string to event handlers.
 */
using UnityEngine;
using System;
         

public class ResponseEvent :EventArgs  
{
    public string response;
    
}
