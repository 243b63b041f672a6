/*
 * Connectivity checks: an HTTP request that succeeds only if the web is reachable, and a ping that
 * reports round-trip time, with 0 meaning failure.
 */
using System.Net;
using System.Net.NetworkInformation;

public class Internet
{
    // To check if there is an internet connection #
	public static bool CheckForInternetConnection()
    {
        try
        {
            using (WebClient wc = new WebClient())
            {
                // Opening the stream is enough; any exception from DNS, the connection or the HTTP
                // status lands in the catch and yields false.
                using (wc.OpenRead("http://google.com/generate_204"))
                    
                    return true;
            }
        }
        catch 
        {
            return false;
        }
    }

    // Returns the round trip time of a ping to the site, or 0 if it fails #
    public static long PingTest(string site)
    {
        Ping pingTest = new Ping();
        PingReply reply;
       
        try
        {
            // Only PingException is caught; a timeout or unreachable host instead returns a reply
            // with a non-success status, which is handled below.
            reply = pingTest.Send(site);

        }
        catch (PingException)
        {
            return 0;

        }
        finally
        {
            pingTest.Dispose();
        }
     
        if (reply.Status == IPStatus.Success)
        {
            return reply.RoundtripTime;
        }
        
        return 0;
    }
}
