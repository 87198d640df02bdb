// The engine's part for the title scene: builds its objects from the real classes with their fields set,
// runs frames, taps one galaxy entry and tells what followed.
// Usage: dotnet run --project example -- PROGRESS ENTRY   (saved overall progress, entry 3 to 6; default 0 3)
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;

int progress = args.Length > 0 ? int.Parse(args[0]) : 0;
int entry = args.Length > 1 ? int.Parse(args[1]) : 3;
Host.Reset();
PlayerPrefs.SetInt("cs_prism_allLevelProgress", progress);	// as the device would hold it

List<GameObject> sceneObjects = new List<GameObject>();
GameObject Obj(string name, bool active = true)
{
	GameObject go = new GameObject(name);
	go.SetActive(false);	// a scene load builds each object inactive, sets its fields, then activates it
	if (active) sceneObjects.Add(go);
	return go;
}

Obj("EasyTouch").AddComponent<EasyTouch>();
PlaylistController playlist = Obj("PlaylistController").AddComponent<PlaylistController>();
GameObject whiteOut = Obj("WhiteOut", false);
whiteOut.AddComponent<SpriteRenderer>();
SpriteFadeOnEnable fade = whiteOut.AddComponent<SpriteFadeOnEnable>();
fade.startColor = new Color(1, 1, 1, 0);
fade.endColor = Color.white;

Obj("MenuLevel3").AddComponent<MenuLevel3>().whiteOut = whiteOut;
dynamic Entry<T>(string name) where T : Component
{
	dynamic menu = Obj(name).AddComponent<T>();
	menu.whiteOut = whiteOut;
	menu.dim = Obj(name + "Dim");
	menu.lit = Obj(name + "Lit", false);
	return menu;
}
MenuLevel4 menu4 = Entry<MenuLevel4>("MenuLevel4");
MenuLevel5 menu5 = Entry<MenuLevel5>("MenuLevel5");
MenuLevel6 menu6 = Entry<MenuLevel6>("MenuLevel6");
MenuSoundOff sound = Obj("MenuSoundOff").AddComponent<MenuSoundOff>();
sound.lit = Obj("SoundLit");
sound.dim = Obj("SoundDim", false);
MenuMusicOff music = Obj("MenuMusicOff").AddComponent<MenuMusicOff>();
music.lit = Obj("MusicLit");
music.dim = Obj("MusicDim", false);
TitleCreateLines lines = Obj("TitleCreateLines").AddComponent<TitleCreateLines>();
lines.line = Obj("Line");
lines.line.AddComponent<LineRenderer>();
lines.numLines = 12;
lines.minDist = 5f;
lines.maxDist = 10f;

// Every object has its active state before any Awake runs: those that carry no script go first.
foreach (GameObject go in sceneObjects.OrderBy(o => o.GetComponent<MonoBehaviour>() != null)) go.SetActive(true);
Host.Run(0.5f);
foreach (dynamic menu in new object[] { menu4, menu5, menu6 })
	Console.WriteLine(menu.GetType().Name + ": " + (menu.lit.activeSelf ? "lit" : "dim"));

Console.WriteLine("Tapping MenuLevel" + entry);
GameObject.Find("MenuLevel" + entry).SendMessage("GoToLevel" + entry);	// as the entry's touch does
bool loaded = Host.RunUntil(() => Application.loadedLevelName != "", 5f);
Console.WriteLine(loaded ? "Scene loaded: " + Application.loadedLevelName : "No scene loaded");
Console.WriteLine("Sounds played: " + (MasterAudio.SoundsPlayed.Count == 0 ? "none" : string.Join(", ", MasterAudio.SoundsPlayed)));
Console.WriteLine("Playlist volume: " + playlist.PlaylistVolume.ToString("0.00"));
