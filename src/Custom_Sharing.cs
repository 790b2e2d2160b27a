/*
 * Shares a fixed image together with a text message through the Android share sheet. It encodes
 * iconShare as PNG into the app's persistent data folder. It then builds an ACTION_SEND intent
 * with subject, title, text and the file as stream, and starts that intent from the current Unity
 * activity.
 */
using UnityEngine;
using System.IO;

public class Custom_Sharing : MonoBehaviour
{
    public Texture2D iconShare;
    public static Custom_Sharing instance;

    private void Start()
    {
        // The first instance to reach Start keeps the static reference, and later ones leave it
        // unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Share()
    {
        byte[] bytes = iconShare.EncodeToPNG();
        string filePath = Application.persistentDataPath + "/screenshot.png";
        
        
        // The file is written only when it is missing, so a PNG already present stays as it is
        // even if iconShare changes.
        if(!File.Exists(filePath))
        File.WriteAllBytes(filePath, bytes);




        string shareText = "#Awesome #game. #enjoying #Jack The Miner \n\n";
        shareText += "#Download now : http://play.google.com/store/apps/details?id=com.valrenia.jackminer";



        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        // Each Intent setter returns the intent, which is why these calls use
        // Call<AndroidJavaObject> even though the result is ignored.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Jack The Miner");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Jack The Miner");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);
        
        
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

        AndroidJavaClass fileClass = new AndroidJavaClass("java.io.File");
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", filePath);

        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);
       
        bool doesFileExist = fileObject.Call<bool>("exists");
        if (doesFileExist)
        {
            Debug.Log("File Existing.");
        }

        // The image is attached only when the file exists; otherwise the share goes out with text
        // alone under the image MIME type.
        if (File.Exists(filePath))
        {
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            Debug.Log("Sharing with iamges");
        }


        
        // startActivity has to run on the live Unity activity, which the UnityPlayer class exposes
        // as currentActivity.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
