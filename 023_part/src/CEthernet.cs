/*
 * Holds a TCP listener and the thread serving it behind a running flag, so Stop shuts both down at
 * most once; Dispose follows the standard IDisposable pattern.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Net.NetworkInformation;
using System.Net.Sockets;

class CEthernet: IDisposable
{
    private bool running;
    private TcpListener pListener;
    private Thread pSocketThread;

    public CEthernet()
    {
        running = false;
        pListener = null;
        pSocketThread = null; 
    }

    private void cleanup()
    {
    }

    public void Stop()
    {
        if (running)
        {
            // Clearing the flag first makes any later Stop call do nothing.
            running = false;
            pListener.Stop();
            // Blocks the caller until the socket thread ends, so the references are dropped only
            // after it has finished.
            pSocketThread.Join();

            pListener = null;
            pSocketThread = null;
        }
    }

    protected virtual void Dispose(bool bDisposing)
    {
        // The public Dispose passes true.
        if (bDisposing)
        {
            cleanup();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // No finalizer needs to run once cleanup has been done here.
        GC.SuppressFinalize(this);
    }
}
