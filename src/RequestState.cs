/*
 * Holds a web request, its response and an error message, all starting as null.
 */
using System.Net;
using System.Runtime.Serialization.Json;
using UnityEngine;

public class RequestState
{    
    public WebRequest webRequest;    
    public WebResponse webResponse;   
    public string errorMessage;
      
    public RequestState()
    {
        webRequest = null;
        webResponse = null;
        errorMessage = null;        
    }
}
