/*
 * Tests GoogleTextToSpeech against a local Python stub server on SpeechPort. The clip it receives
 * is compared byte for byte with espeak-ng's own output for the same words. A second test runs
 * with no server started and expects an empty clip and no exception text in the output.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class SpeechTests : World
{
    /// <summary>
    /// espeak-ng --stdout writes the audio to standard output. The stream is copied fully before
    /// WaitForExit, so a full pipe cannot block the process.
    /// </summary>
    static byte[] Espeak(string text)
    {
        Process p = Process.Start(new ProcessStartInfo("espeak-ng", new[] { "--stdout", text }) { RedirectStandardOutput = true });
        MemoryStream sound = new MemoryStream();
        p.StandardOutput.BaseStream.CopyTo(sound);
        p.WaitForExit();
        return sound.ToArray();
    }

    static AudioSource Speaker() => Live<GoogleTextToSpeech>().Single().audio;

    [Fact]
    public void SpeaksTheWordsThroughTheLocalServer()
    {
        string script = Path.Combine(System.AppContext.BaseDirectory, "../../../../stubs/speech_server.py");
        using Process server = Process.Start("python3", $"{script} {SpeechPort}");
        // The finally block kills the server even when an assertion fails.
        try
        {
            // This polls up to 100 times with 50 ms pauses, about 5 s in all, until the server
            // accepts connections.
            for (int i = 0; i < 100 && !Connects(); i++) Thread.Sleep(50);
            // The double space and the tab must each collapse to a single %20 in the clip name.
            GoogleTextToSpeech.words = "take  cover\tnow soldier";
            Program.Boot();
            Run("wait 0.1");
            Assert.EndsWith("q=take%20cover%20now%20soldier", Speaker().clip.name);
            Assert.Equal(Espeak("take cover now soldier"), Speaker().clip.data);
            Assert.True(Speaker().clip.data.Length > 1000);
            Assert.Contains($"audio: GoogleTextToSpeech plays {Speaker().clip.name}", Output);
        }
        finally { server.Kill(); }
    }

    static bool Connects()
    {
        // The connection is disposed straight away; only whether it opened matters.
        try { using TcpClient c = new TcpClient("127.0.0.1", SpeechPort); return true; }
        catch (SocketException) { return false; }
    }

    [Fact]
    public void WithoutTheServerTheRequestEndsInAnEmptyClip()
    {
        // No server is started here, so the request fails.
        Program.Boot();
        Run("wait 0.1");
        Assert.Empty(Speaker().clip.data);
        Assert.DoesNotContain("exception", Output);
    }
}
