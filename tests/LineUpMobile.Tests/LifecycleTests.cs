/*
 * Runs the app's entry point on a thread inside the test process and reads the static App.Sleeping
 * after scripted sleep and resume inputs. It has its own server and sets environment variables for
 * the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using LineUpMobile;
using Xunit;

public class LifecycleTests
{
    /// <summary>
    /// Runs the app in this process, as App.Sleeping can only be read here, and returns it.
    /// </summary>
    static bool SleepingAfter(params string[] inputs)
    {
        // Console input and output are swapped for the whole process, so the app reads the script
        // and its printing is thrown away.
        Console.SetIn(new StringReader(string.Join("\n", inputs)));
        Console.SetOut(TextWriter.Null);
        var main = new Thread(LineUpMobile.Droid.MainActivity.Main);
        main.Start();
        main.Join();
        return App.Sleeping;
    }

    [Fact]
    public void SleepAndResumeReachTheApp()
    {
        using var server = new ApiServer();
        string email = Guid.NewGuid() + "@example.com";
        server.Register(email);
        // These variables are set in this process because the app runs in it. All three runs share
        // one home, so the sign-in carries over between them.
        Environment.SetEnvironmentVariable("HOME", Phone.NewHome());
        Environment.SetEnvironmentVariable("LINEUP_SERVER_URI", server.Url);
        Assert.True(SleepingAfter("resume"));
        Assert.False(SleepingAfter(Phone.SignIn(email).Append("sleep").Append("resume").ToArray()));
        Assert.True(SleepingAfter("sleep"));
    }
}
