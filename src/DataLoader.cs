/*
 * Fetches ad unit ids, score thresholds and credit values for this device from a web service and
 * keeps them on one shared component. It later posts credit and coin updates back to the same
 * service. postUnityWebRequest must finish successfully first, because the other two coroutines
 * build their request bodies from game_unique_id, Game_package and Game_id, and only it sets them.
 * Each coroutine builds its JSON body by string concatenation and sends it as an ASCII-encoded raw
 * POST, so it has to be run with StartCoroutine. While reading the first reply, it also triggers
 * banner, interstitial and rewarded-video requests on AdDisplay.instance.
 */
using UnityEngine;
using UnityEngine.Networking;
using SimpleJSON;
using System.Collections;
using System.Text;
using UnityEngine.UI;

public class DataLoader : MonoBehaviour
{
    private string JsonDataString;
    public string OriginalJsonSite;
    public Text CountryName;

    /// <summary>
    /// Start sets this only while it is still null, so when several DataLoader components exist,
    /// the first one to start keeps it.
    /// </summary>
    public static DataLoader instance;


    private int Game_id;
    private string game_unique_id;
    private string Game_name;
    public string Game_link;
    public string Game_bnr_id;
    public string Game_fullscren_id;
    public string Game_video_id;
    /* ios*/
    public string ios_bnr_id;
    public string ios_full_id;
    public string ios_video_id;
    public int min_score;
    string newIMEI;
    double user_point;
    string rewarded_video;

    public int mins_score2, user_point2;
    string jsonstringss;

    public Text deviceID;
    public string response;
    public string deviceIDIMEI;
    private string imeinumber;
    /// <summary>
    /// Set to 1 when the first reply value is "true" and to 2 when it is "false". Any other value
    /// leaves it unchanged, which is 0 on a fresh component.
    /// </summary>
    public int responsevalue;
    public string imei;

    string Game_package;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }


    }

    public IEnumerator postUnityWebRequest()
    {
        // The device id comes from AdDisplay.instance, not from deviceAndroid, and the game id is
        // fixed in the body.
        string jsonString = "{\"deviceId\":\"" + AdDisplay.instance.imei + "\",\"Game_id\":\"9\"}";
        byte[] byteData = Encoding.ASCII.GetBytes(jsonString);

        UnityWebRequest uwr = new UnityWebRequest("http://games.example/eboss/credit_point/users/user_post", "POST");
        uwr.uploadHandler = new UploadHandlerRaw(byteData);
        uwr.SetRequestHeader("Content-Type", "application/json");
        DownloadHandlerBuffer downloadHandlerBuffer = new DownloadHandlerBuffer();

        uwr.downloadHandler = downloadHandlerBuffer;

        Debug.Log("====DownloadHandlerbuffe=====" + downloadHandlerBuffer.text);
        Debug.Log("====DownloadHandlerbuffe=====" + uwr.downloadHandler.text);
        //Send the request then wait here until it returns
        yield return uwr.SendWebRequest();
        // On a network or HTTP error the coroutine ends here, and every field keeps its previous
        // value or its default.
        if (uwr.isNetworkError || uwr.isHttpError)
        {
            yield break;
        }
        var jsonNode = JSON.Parse(uwr.downloadHandler.text);
        print("callwebservice-first-print");
        // Top-level and advertise values are read by position, so the reply's member order must
        // match these indexes. SimpleJSON converts each node implicitly to the field's string, int
        // or double type.
        response = jsonNode[0];
        game_unique_id = jsonNode[2];

        Debug.Log("respons===" + response);
        Game_id = jsonNode["advertise"][0];


        Game_name = jsonNode["advertise"][1];
        Game_link = jsonNode["advertise"][3];
        Game_package = jsonNode["advertise"][4];
        Debug.Log("Game_package===" + Game_package);
        Game_bnr_id = jsonNode["advertise"][6];

        print("Game-without===" + Game_bnr_id);

        /* ios*/
        ios_bnr_id = jsonNode["advertise"][16];
        ios_full_id = jsonNode["advertise"][17];
        ios_video_id = jsonNode["advertise"][18];

        /*Banner Ad Request*/
        AdDisplay.instance.RequestBanner();


        // The banner and iOS ids are already stored when RequestBanner runs just above, but this
        // full-screen id is assigned only after that call.
        Game_fullscren_id = jsonNode["advertise"][7];

        /*Interstitial Ad Request*/
        AdDisplay.instance.RequestInterstitial();
        AdDisplay.instance.ShowFullAds();
        // The video id and score values are stored after the interstitial has been requested and
        // shown, and the video id is stored before the rewarded video is requested.
        Game_video_id = jsonNode["advertise"][8];
        min_score = jsonNode["advertise"][9];
        /*Rewarded Video Ad*/
        AdDisplay.instance.RequestRewardBasedVideo();

        user_point = jsonNode["advertise"][10];
        mins_score2 = jsonNode["advertise"][11];
        user_point2 = jsonNode["advertise"][12];
        rewarded_video = jsonNode["advertise"][15];

        if (response == "true")
        {
            responsevalue = 1;
            Debug.Log("===call=true-value-11");
        }
        else if (response == "false")
        {
            responsevalue = 2;
            Debug.Log("===call=true-value-22");
        }

        Debug.Log("newNameGame_unique_id===" + game_unique_id);
        Debug.Log("newName0===" + Game_id);
        Debug.Log("newName1===" + Game_name);
        Debug.Log("newName3===" + Game_link);
        Debug.Log("newName6===" + Game_bnr_id);
        Debug.Log("newName7===" + Game_fullscren_id);
        Debug.Log("newName8===" + Game_video_id);
        Debug.Log("newName9===" + min_score);
        Debug.Log("newName9-min_score-2===" + mins_score2);
        Debug.Log("newName10===" + user_point);
        Debug.Log("newName-userpoint===" + user_point2);
        Debug.Log("newName11-rewarded===" + rewarded_video);
        Debug.Log("ios_newName6===" + ios_bnr_id);
        Debug.Log("ios_newName7===" + ios_full_id);
        Debug.Log("ios_newName8===" + ios_video_id);
    }

    public IEnumerator postUnityWebRequestsecond()
    {
        Debug.Log("====value-1====" + GameManager.Instance.seconvalue);
        if (GameManager.Instance.seconvalue == 1) {
            // With selector 1 the credit sent is user_point2, and with selector 2 it is the double
            // user_point. Both are written without quotes, so they go out as JSON numbers.
            jsonstringss = "{\"unique_id\":\"" + game_unique_id + "\",\"Game_Package\":\"" + Game_package + "\",\"Game_Credit\":" + user_point2 + ",\"Game_Id\":" + Game_id + "}";
            Debug.Log("GameManager-value-1====" + jsonstringss);

        }
        else if (GameManager.Instance.seconvalue == 2)
        {

            jsonstringss = "{\"unique_id\":\"" + game_unique_id + "\",\"Game_Package\":\"" + Game_package + "\",\"Game_Credit\":" + user_point + ",\"Game_Id\":" + Game_id + "}";
            Debug.Log("GameManager-value-1====" + jsonstringss);
            Debug.Log("GameManager-value-2"+ game_unique_id);

            
        }

        // If seconvalue is neither 1 nor 2, the body sent is whatever jsonstringss held from an
        // earlier call.
        byte[] byteData = Encoding.ASCII.GetBytes(jsonstringss);

        UnityWebRequest uwr = new UnityWebRequest("http://games.example/eboss/credit_add/users/user_post", "POST");
        uwr.uploadHandler = new UploadHandlerRaw(byteData);
        uwr.SetRequestHeader("Content-Type", "application/json");
        DownloadHandlerBuffer downloadHandlerBuffer = new DownloadHandlerBuffer();
        Debug.Log("DownloadHandlerBuffer===" + downloadHandlerBuffer.text);

        uwr.downloadHandler = downloadHandlerBuffer;
        Debug.Log("DownloadHandlerBuffer-jsonstring===" + uwr.downloadHandler.text);

        //Send the request then wait here until it returns
        yield return uwr.SendWebRequest();
        

        var jsonNode = JSON.Parse(uwr.downloadHandler.text);

    }


    public IEnumerator postUnityThird()
    {

        // rewarded_video is inserted without quotes, so its stored text becomes the raw Coin
        // value; for example, "50" produces "Coin":50.
        string jsonString = "{\"unique_id\":\"" + game_unique_id + "\",\"Game_Package\":\"" + Game_package + "\",\"Coin\":" +rewarded_video + ",\"Game_Id\":" + Game_id + "}";
        byte[] byteData = Encoding.ASCII.GetBytes(jsonString);

        UnityWebRequest uwr = new UnityWebRequest("http://games.example/eboss/credit_add_score/users/user_post", "POST");
        uwr.uploadHandler = new UploadHandlerRaw(byteData);
        uwr.SetRequestHeader("Content-Type", "application/json");
        DownloadHandlerBuffer downloadHandlerBuffer = new DownloadHandlerBuffer();

        uwr.downloadHandler = downloadHandlerBuffer;

        //Send the request then wait here until it returns
        yield return uwr.SendWebRequest();

       
    }
}
