using System;

namespace TransportLibrary {

/// <summary>
/// <para>Transport library exception.</para>
/// </summary>
public class TransportLibraryException : ApplicationException
{

    /// <summary>
    /// Constructor
    /// </summary>
    public TransportLibraryException() { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="message">Message</param> 
    public TransportLibraryException(String message) : base(message) { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="message">Message</param> 
    /// <param name="e">Exception</param> 
    public TransportLibraryException(String message, Exception e) : base(message, e) { }

    /// <summary>
    /// Property used for any additional exception information
    /// </summary>
    public string AdditionalExceptionInfo { set; get; }
}

}
