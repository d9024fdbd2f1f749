// Stand-in for the Exceptionless telemetry client (not served by NuGet here). There is no
// telemetry server: the program's unhandled errors are offered to SubmittingEvent, and a report
// that is not cancelled is written as one line to standard error.
using System;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace Exceptionless
{
    public class ExceptionlessClient
    {
        public static ExceptionlessClient Default { get; } = new ExceptionlessClient();

        public ExceptionlessConfiguration Configuration { get; } = new ExceptionlessConfiguration();

        public event EventHandler<EventSubmittingEventArgs> SubmittingEvent;

        /// <summary>
        /// Hooks the program's unhandled exceptions, on the UI thread and elsewhere, once however
        /// often it is called.
        /// </summary>
        public void Register(bool showDialog = true)
        {
            Application.ThreadException -= OnThreadException;
            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            Application.ThreadException += OnThreadException;
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Submit(e.Exception);
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Submit(e.ExceptionObject as Exception);
        }

        private void Submit(Exception exception)
        {
            var ev = new Event(exception);
            var args = new EventSubmittingEventArgs(this, ev, true);
            SubmittingEvent?.Invoke(this, args);
            if (!args.Cancel)
            {
                Console.Error.WriteLine($"Error report {ev.Date:o} {ev.Type}: {ev.Message}");
            }
        }
    }

    public class ExceptionlessConfiguration
    {
        public IWebProxy Proxy { get; set; }

        public void UseSessions(bool sendHeartbeats, TimeSpan? heartbeatInterval, bool useSessionIdManagement)
        {
        }
    }

    public class EventSubmittingEventArgs : EventArgs
    {
        public EventSubmittingEventArgs(ExceptionlessClient client, Event ev, bool isUnhandledError)
        {
            Client = client;
            Event = ev;
            IsUnhandledError = isUnhandledError;
        }

        public ExceptionlessClient Client { get; private set; }
        public Event Event { get; private set; }
        public bool IsUnhandledError { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// An error report: what the crash report dialog shows.
    /// </summary>
    public class Event
    {
        public Event(Exception exception)
        {
            Date = DateTimeOffset.Now;
            Message = exception?.Message;
            Type = exception?.GetType().FullName;
            StackTrace = exception?.ToString();
        }

        public DateTimeOffset Date { get; private set; }
        public string Message { get; private set; }
        public string Type { get; private set; }
        public string StackTrace { get; private set; }
    }
}
