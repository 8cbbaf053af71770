using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;
using Xunit;

/* starts stubs/game_server.py and points the scripts' addresses at it */
public class GameServer : IDisposable
{
    Process server;

    public GameServer()
    {
        server = Process.Start("python3", Path.Combine(AppContext.BaseDirectory, "game_server.py") + " 8094");
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:8094");
        for (int i = 0; i < 100; i++)
        {
            try
            {
                new TcpClient("127.0.0.1", 8094).Close();
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
    }

    public void Dispose()
    {
        server.Kill();
    }
}

public class GameTests : IClassFixture<GameServer>
{
    static readonly HttpClient client = new HttpClient();

    /* a new start of the scene, as example/Program.cs does it; returns what the run wrote */
    static string Start()
    {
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

    /* this device's total, through the server's own credit_add answer */
    static double Total()
    {
        var uniqueId = Post("credit_point", "{\"deviceId\":\"" + SystemInfo.deviceUniqueIdentifier + "\",\"Game_id\":\"9\"}")["unique_id"];
        return (double)Post("credit_add", "{\"unique_id\":\"" + uniqueId + "\",\"Game_Credit\":0}")["total"];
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
        Assert.Equal("http://games.example/block-tower", loader.Game_link);
        Assert.Equal(new[] { 100, 200, 10 }, new[] { loader.min_score, loader.mins_score2, loader.user_point2 });
        Assert.Contains("Banner ad loaded: banner-9-android\n", written);
        Assert.Contains("Interstitial ad loaded: interstitial-9-android\nInterstitial ad shown: interstitial-9-android\n", written);
        Assert.Contains("Rewarded video ad loaded: rewarded-9-android\n", written);
    }

    [Fact]
    public void AnEmptyDeviceIdIsRefused()
    {
        Start();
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
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
    }
}
