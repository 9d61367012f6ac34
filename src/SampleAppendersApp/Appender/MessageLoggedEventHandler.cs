/*
 * Event delegate taking a sender and MessageLoggedEventArgs, in the standard .NET event shape.
 */
using System;

namespace SampleAppendersApp.Appender
{
    public delegate void MessageLoggedEventHandler(Object sender, MessageLoggedEventArgs e);
}
