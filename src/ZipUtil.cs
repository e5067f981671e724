using UnityEngine;

/*
* Android Zip utility 
* Use ZipUtil to zip / unzip files on Android.
*/
public class ZipUtil
{
    /*
	* Unzip a zip file to the specified location.
	*/
    public static void Unzip(string zipFilePath, string location)
    {
        // Works only on Android; the Java class handle is released after each call.
        using (AndroidJavaClass zipper = new AndroidJavaClass("com.tsw.zipper"))
        {
            zipper.CallStatic("unzip", zipFilePath, location);
        }
    }

    /*
	* Zip the given files into the specified zip file.
	*/
    public static void Zip(string zipFileName, params string[] files)
    {
        using (AndroidJavaClass zipper = new AndroidJavaClass("com.tsw.zipper"))
        {
            // files passes to Java as a single string array argument.
            zipper.CallStatic("zip", zipFileName, files);
        }
    }
}
