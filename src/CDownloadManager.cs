/*
 * Fetches a version list from the patch server, then downloads asset bundles through Unity's
 * cache, versioned per file. Awake fills the platform folder table. load_version must then finish
 * to fill file_versions, and only after that can DownloadAndCache find a version for a bundle.
 * Both coroutines report errors, and DownloadAndCache also reports progress, through the UI
 * manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CDownloadManager : MonoBehaviour 
{
	static Dictionary<RuntimePlatform, string> platform_path;
	public Dictionary<string, int> file_versions {get; private set;}

	public delegate void BundleFunc (AssetBundle bundle);

	void Awake ()
	{
		file_versions = new Dictionary<string, int>();

		// The static URL builders read this table, so they work only after some instance's Awake
		// has run, and on a platform not listed here they throw KeyNotFoundException.
		platform_path = new Dictionary<RuntimePlatform, string>();
		platform_path.Add (RuntimePlatform.WindowsEditor,	"Standalonewindows");
		platform_path.Add (RuntimePlatform.Android,			"Android");
		platform_path.Add (RuntimePlatform.IPhonePlayer,	"iPhone");
		platform_path.Add (RuntimePlatform.OSXEditor,		"StandaloneOSXIntel");
	}

	public static string make_patch_url ()
	{
		return string.Format ("http://{0}/marblestar/patch_band/{1}/{2}/", 
			CSingletonMonobehaviour<CNetworkManager>.Instance.get_download_server_address(),
			platform_path[Application.platform],
			CSingleton<CDeviceManager>.Instance.get_locale ()
		);
	}

	public static string make_blank_face_image_url ()
	{
		// The URL is built once and kept, so later changes to the server address or locale don't
		// alter it.
		if (face_url == null)
			face_url = string.Format("http://{0}/marblestar/patch_band/{1}/{2}/{3}", 
				CSingletonMonobehaviour<CNetworkManager>.Instance.get_download_server_address(),
				platform_path[Application.platform],
				CSingleton<CDeviceManager>.Instance.get_locale (),
				"char_face/user_photo_test001.png");
		return face_url;
	}

	public IEnumerator load_version ()
	{
		while (!Caching.ready)
		{
			yield return null;
		}

		// The tick count in the query makes each request URL different, so an earlier response is
		// not reused.
		var www = new WWW (string.Format("{0}{1}/ver.txt?t={2}", make_patch_url(), CClientVersionUI.db_client_version, CGameUtility.get_current_ticks())); 
		yield return www;

		if (!string.IsNullOrEmpty (www.error))
		{
			CUIManager.get_uimanager ().show_default_message_box ();
			yield break;
		}

		// Each nonblank line is read as "name,version", so "ui,3" sets file_versions["ui"] to 3,
		// and a repeated name, a line without a comma or a non-numeric version throws.
		var bundle_list = www.text.Split('\n');

		foreach (string line in bundle_list)
		{
			if (line.Trim ().Length == 0)
				continue;

			var names = line.Split(',');
			string filename = names[0];
			string ver = names[1];

			file_versions.Add(filename, int.Parse (ver));
		}
	}

	int current_count;
	public IEnumerator DownloadAndCache (string filename, BundleFunc downloaded_callback)
	{
		current_count++;
	    	
		string bundle_url = string.Format ("{0}{1}/{2}.unity3d", make_patch_url (), CClientVersionUI.db_client_version, filename);

		if (!file_versions.ContainsKey(filename))
		{
			Debug.LogError ("Cannot find in version names. " + filename);
			yield break;
		}

		int version = file_versions[filename];
		using (WWW www = WWW.LoadFromCacheOrDownload(bundle_url, version))
		{
			Caching.maximumAvailableDiskSpace = 200 * 1024 * 1024; // 200MB

			// This is checked before the yield so the loading step reports whether the bundle was
			// already cached, not its state after the download.
			bool is_cached = Caching.IsVersionCached (bundle_url, version);

			yield return www;
			
			CUIManager.get_uimanager ().finished_one_loading_step (is_cached);
			
			if (!string.IsNullOrEmpty (www.error))
			{
				Debug.LogError (www.error + " url:" + bundle_url);
				CUIManager.get_uimanager ().show_default_message_box ();
				yield break;
			}
			
			downloaded_callback (www.assetBundle);
		}
		
	}

	static string face_url;
}
