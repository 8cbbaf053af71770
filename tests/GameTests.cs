/*
 * Runs the scene against a local Python game server and checks the device id, the ad requests, the
 * refusal of an empty id and the credit posting. The GameServer fixture starts game_server.py on
 * port 8094 once for the class and points http_proxy at it. Start clears the static singletons,
 * captures console output and runs Program.Main. Total reads the server's credit total, so a test
 * can compare it before and after a coroutine.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class GameServer : IDisposable
{
    Process server;

    public GameServer()
    {
        // This is set before the first request, so HttpClient's default proxy sends the
        // games.example calls to the local server.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:8094");
        Start();
    }

    public void Start()
    {
        server = Process.Start(new ProcessStartInfo("python3", Path.Combine(AppContext.BaseDirectory, "game_server.py") + " 8094") { RedirectStandardOutput = true });
        // Blocks until the server prints its first line, so no test posts before the server is
        // ready.
        server.StandardOutput.ReadLine();
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
    }
}

public class GameTests : IClassFixture<GameServer>
{
    static readonly HttpClient client = new HttpClient();
    GameServer server;

    public GameTests(GameServer server)
    {
        this.server = server;
    }

    /* starts as example/Program.cs does; returns what was written */
    static string Start()
    {
        // Each Start keeps a singleton only when the field is null, so without this reset the
        // objects from an earlier run would stay registered.
        DataLoader.instance = null;
        AdDisplay.instance = null;
        GameManager.Instance = null;
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Main();
        return output.ToString();
    }

    static JsonNode Post(string job, string json)
    {
        var answer = client.PostAsync("http://games.example/eboss/" + job + "/users/user_post", new StringContent(json)).Result;
        return JsonNode.Parse(answer.Content.ReadAsStream());
    }

    /* this device's credit total */
    static double Total()
    {
        var uniqueId = Post("credit_point", "{\"deviceId\":\"" + SystemInfo.deviceUniqueIdentifier + "\",\"Game_id\":\"9\"}")["unique_id"];
        // Adding a credit of 0 changes nothing and returns the current total.
        return (double)Post("credit_add", "{\"unique_id\":\"" + uniqueId + "\",\"Game_Package\":\"com.example.blocktower\",\"Game_Credit\":0,\"Game_Id\":9}")["total"];
    }

    [Fact]
    public void DeviceIdOnThisDesktopIsTheDeviceUniqueIdentifier()
    {
        Start();
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, deviceAndroid.Instance.imei);
    }

    [Fact]
    public void StartReadsTheGameRowAndRequestsTheAds()
    {
        string written = Start();
        DataLoader loader = DataLoader.instance;
        Assert.Equal(1, loader.responsevalue);
        Assert.Equal(new[] { 100, 200, 10 }, new[] { loader.min_score, loader.mins_score2, loader.user_point2 });
        Assert.Contains("Banner ad loaded: banner-9-android\n", written);
        Assert.Contains("Interstitial ad loaded: interstitial-9-android\nInterstitial ad shown: interstitial-9-android\n", written);
        Assert.Contains("Rewarded video ad loaded: rewarded-9-android\n", written);
        // With the server stopped, every request fails and no ad is loaded. The finally block
        // restarts the server for the later tests in the class.
        server.Dispose();
        try
        {
            Assert.DoesNotContain("ad loaded", Start());
        }
        finally
        {
            server.Start();
        }
    }

    [Fact]
    public void AnEmptyDeviceIdIsRefused()
    {
        Start();
        // Replaces the device id after Start, then reruns the post so that responsevalue shows the
        // server's refusal, 2.
        AdDisplay.instance.imei = "";
        AdDisplay.instance.StartCoroutine(DataLoader.instance.postUnityWebRequest());
        Assert.Equal(2, DataLoader.instance.responsevalue);
    }

    [Fact]
    public void CreditsUserPoint2ThenUserPoint()
    {
        Start();
        double before = Total();
        GameManager.Instance.seconvalue = 1;
        AdDisplay.instance.StartCoroutine(DataLoader.instance.postUnityWebRequestsecond());
        // seconvalue 1 credits user_point2, which was read as 10 at Start. seconvalue 2 then
        // credits 5 more, giving before + 15.
        Assert.Equal(before + 10, Total());
        GameManager.Instance.seconvalue = 2;
        AdDisplay.instance.StartCoroutine(DataLoader.instance.postUnityWebRequestsecond());
        Assert.Equal(before + 15, Total());
    }

    [Fact]
    public void CreditsTheRewardedVideoCoins()
    {
        Start();
        double before = Total();
        AdDisplay.instance.StartCoroutine(DataLoader.instance.postUnityThird());
        Assert.Equal(before + 25, Total());
    }

    [Fact]
    public void OnIPhoneTheAdsAreAskedWithTheIosIds()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        try
        {
            string written = Start();
            Assert.Matches("Banner ad loaded: banner-9-ios\n(.|\n)*Interstitial ad loaded: interstitial-9-ios\n(.|\n)*Rewarded video ad loaded: rewarded-9-ios\n", written);
        }
        finally
        {
            // platform is static, so it is restored for the other tests.
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
    }
}
