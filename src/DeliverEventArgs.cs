using System;

/// <summary>
/// The text of one message that an RMQMessageConsumer received, passed to DeliverEventHandler.
/// </summary>
public class DeliverEventArgs : EventArgs
{
    public string message { get; set; }

    public DeliverEventArgs(string message)
    {
        this.message = message;
    }
}
