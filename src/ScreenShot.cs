using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class ScreenShot : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.F2)) 
		{
			StartCoroutine(SavePNG());
		}
	}

	void DoScreenshot()
	{
		DateTime thisDay = System.DateTime.Now;

		string correctString = thisDay.ToString();
		correctString = correctString.Replace("/", "-");
		correctString = correctString.Replace(":", string.Empty);

		if (!Directory.Exists("Screens"))
		{
			Directory.CreateDirectory("Screens");
		}

		Application.CaptureScreenshot("Screens/Screen shot "+correctString+".png");

		Debug.Log("Screen shot "+correctString+".png");
	}

	IEnumerator SavePNG() {
		
		// We should only read the screen buffer after rendering is complete

		yield return new WaitForEndOfFrame();
		
		// Create a texture the size of the screen, RGB24 format
		int width = Screen.width;
		
		int height = Screen.height;
		
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		
		
		// Read screen contents into the texture
		
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		
		tex.Apply();
		
		
		// Encode texture into PNG
		
		byte[] bytes = tex.EncodeToPNG();

		// The PNG bytes are already encoded, so releasing the texture here avoids one leaked
		// texture per capture.
		Destroy(tex);

        if (!Directory.Exists("Screens"))
        {
            Directory.CreateDirectory("Screens");
        }

        DateTime thisDay = System.DateTime.Now;

        string correctString = thisDay.ToString();
        // Current-culture date text may contain '/' and ':', which are not allowed in file names.
        // Names have one-second resolution, so two captures in the same second overwrite each
        // other.
        correctString = correctString.Replace("/", "-");
        correctString = correctString.Replace(":", string.Empty);

        string PathScreen = Application.dataPath + "/../Screens/Screen shot " + correctString + ".png";

        File.WriteAllBytes(PathScreen, bytes);

    }
}
