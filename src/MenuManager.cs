/*
 * Chooses the first view shown when a scene starts. The start screen type is serialized as an
 * assembly-qualified name string, and the inspector offers null plus every View subtype. In a
 * scene whose name contains "00", the code asks whether storage permission must be requested.
 * StoragePermissionCallback receives the answer and shows either the permission prompt or the
 * start screen.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Inspector;

using UI;

public class MenuManager: Manager<MenuManager>
{
    public const string mainScene = "01-Menu";
    public const string gameScene = "02-Game";

    [SerializeField, HideInInspector] private string startScreen = null;
    [Expandable(false), Restrict("GetMenuType"), Inspect(2)] public Type StartScreen
    {
        get
        {
            if (string.IsNullOrEmpty(startScreen)) { return null; }
            return Type.GetType(startScreen);
        }
        set
        {
            // Null is stored as an empty string, which the getter turns back into null.
            if (value == null) { startScreen = string.Empty; }
            else { startScreen = value.AssemblyQualifiedName; }
        }
    }
    IList GetMenuType()
    {
        List<Type> types = new List<Type>() { null };
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            types.AddRange(assembly.GetTypes().Where(x => typeof(View).IsAssignableFrom(x)));
        }
        return types;
    }
	
    void Start()
    {
        if (SceneManager.GetActiveScene().name.Contains("00"))
            CheckStoragePermission();
        else if (SceneManager.GetActiveScene().name.Contains("02"))
            UIManager.ShowView<HUD>();
    }
	
	public void CheckStoragePermission(){
		MiscWrapper.ShouldAskAndroidPermission(new string[]{"android.permission.WRITE_EXTERNAL_STORAGE"}, "MenuManager","StoragePermissionCallback");
	}

    private void StoragePermissionCallback(string response)
    {
        // bool.Parse throws unless the response reads "True" or "False", ignoring case and
        // surrounding whitespace.
        bool shouldAskPermission = bool.Parse(response);
        if (shouldAskPermission)
        {
	        UIManager.ShowView(typeof(PermissionRequestPrompt), ViewLayers.Main);
        }
        else
        {
	        UIManager.ShowView(StartScreen, ViewLayers.Main);
        }
    }
}
