// Stand-in for the Android native-services plug-in: keeps what would be shown, shared, saved and asked for, and waits for the host to answer pop-ups and posts.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				_instance = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return _instance;
		}
	}

	public static T Instance
	{
		get { return instance; }
	}

	internal static void ForgetInstance()
	{
		_instance = null;
	}
}

public class GallerySaveResult
{
	public bool IsSucceeded;

	public GallerySaveResult(bool succeeded)
	{
		IsSucceeded = succeeded;
	}
}

public class TWResult
{
	public bool IsSucceeded;

	public TWResult(bool succeeded)
	{
		IsSucceeded = succeeded;
	}
}

public enum InstagramPostResult { Success, Failed }

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public enum AN_ManifestPermission { WRITE_EXTERNAL_STORAGE }

public class AndroidCamera : SA_Singleton<AndroidCamera>
{
	public event Action<GallerySaveResult> OnImageSaved;
	public readonly List<string> SavedImages = new List<string>();

	/// <summary>
	/// The name is only recorded and success is reported at once; no screen is captured and no file
	/// is written, whereas the plug-in saves a real image.
	/// </summary>
	public void SaveScreenshotToGallery(string name)
	{
		SavedImages.Add(name);
		if (OnImageSaved != null)
			OnImageSaved(new GallerySaveResult(true));
	}
}

public static class AndroidInstagramManager
{
	public static event Action<InstagramPostResult> OnPostingCompleteAction;

	// Host API: the post has finished with this result.
	public static void CompletePost(InstagramPostResult r)
	{
		if (OnPostingCompleteAction != null)
			OnPostingCompleteAction(r);
	}

	internal static void ResetStandIn()
	{
		OnPostingCompleteAction = null;
	}
}

public class AndroidTwitterManager : SA_Singleton<AndroidTwitterManager>
{
	public event Action<TWResult> OnPostingCompleteAction;

	// Host API: the post has finished.
	public void CompletePost(bool succeeded)
	{
		if (OnPostingCompleteAction != null)
			OnPostingCompleteAction(new TWResult(succeeded));
	}
}

public class PermissionsManager : SA_Singleton<PermissionsManager>
{
	public static readonly HashSet<AN_ManifestPermission> Granted = new HashSet<AN_ManifestPermission>();
	public static readonly List<AN_ManifestPermission> Requested = new List<AN_ManifestPermission>();

	public static bool IsPermissionGranted(AN_ManifestPermission p)
	{
		return Granted.Contains(p);
	}

	// Host API: the user grants the permission.
	public static void Grant(AN_ManifestPermission p)
	{
		Granted.Add(p);
	}

	/// <summary>
	/// The request is only recorded; no system dialog appears and nothing is granted until the host
	/// calls Grant.
	/// </summary>
	public void RequestPermissions(params AN_ManifestPermission[] p)
	{
		Requested.AddRange(p);
	}
}

public static class AndroidSocialGate
{
	public class Share
	{
		public string caption;
		public string message;
		public int textureWidth;
		public int textureHeight;
		public string packageNamePattern;
	}

	public static readonly List<Share> Shares = new List<Share>();

	// The caller destroys the texture right after, so only its size is kept.
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		Share s = new Share();
		s.caption = caption;
		s.message = message;
		s.textureWidth = texture != null ? texture.width : 0;
		s.textureHeight = texture != null ? texture.height : 0;
		s.packageNamePattern = packageNamePattern;
		Shares.Add(s);
	}
}

public class AndroidMessage
{
	public static readonly List<AndroidMessage> Shown = new List<AndroidMessage>();

	public string title;
	public string message;

	public static AndroidMessage Create(string title, string message)
	{
		AndroidMessage m = new AndroidMessage();
		m.title = title;
		m.message = message;
		Shown.Add(m);
		return m;
	}
}

public class AndroidRateUsPopUp
{
	public static readonly List<AndroidRateUsPopUp> Open = new List<AndroidRateUsPopUp>();

	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		// Title, message and url are ignored and no dialog is shown; the pop-up stays in Open
		// until Answer is called.
		AndroidRateUsPopUp p = new AndroidRateUsPopUp();
		Open.Add(p);
		return p;
	}

	// Host API: the user answers; the pop-up closes.
	public void Answer(AndroidDialogResult r)
	{
		Open.Remove(this);
		if (ActionComplete != null)
			ActionComplete(r);
	}
}

public static class AndroidStandIn
{
	public static void ResetStandIn()
	{
		AndroidSocialGate.Shares.Clear();
		AndroidMessage.Shown.Clear();
		AndroidRateUsPopUp.Open.Clear();
		PermissionsManager.Granted.Clear();
		PermissionsManager.Requested.Clear();
		AndroidInstagramManager.ResetStandIn();
		// The singletons hold the instance events and SavedImages; a fresh one is made on next use.
		SA_Singleton<AndroidCamera>.ForgetInstance();
		SA_Singleton<AndroidTwitterManager>.ForgetInstance();
		SA_Singleton<PermissionsManager>.ForgetInstance();
	}
}
