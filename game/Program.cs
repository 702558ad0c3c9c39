using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds in code the objects that the game's scene places, with every public field the
/// scripts read, then plays the game at 30 frames a second from commands typed one a line.
/// Art is missing: each picture and sound is a blank placeholder named after its field and index.
/// </summary>
public static class Program
{
	/// <summary>
	/// Array sizes the scripts index; any other array gets two.
	/// </summary>
	static readonly Dictionary<string, int> sizes = new Dictionary<string, int> {
		{"backgroundtex", 12}, {"maptex", 3}, {"grades", 4}, {"stars", 4}, {"dialbackground", 2},
		{"titletex", 3}, {"floortex", 3}, {"treetex", 10}, {"controllerbodytex", 10},
		{"controllerarrowtex", 36}, {"fullchargetex", 3}, {"leveltex", 15}, {"bullettex", 4},
		{"bubbletex", 5}, {"mosstex", 12}, {"boughtex", 6}, {"frustex", 3}, {"enemy4tex", 4},
		{"charactertex", 4}, {"jellytex", 4}, {"texttex", 5}, {"mthrowTex", 6}, {"rthrowTex", 6},
		{"cthrowTex", 6}, {"pthrowTex", 6}, {"buttons", 5}, {"tree", 6}
	};
	/// <summary>
	/// Values for the fields of these names: the prefabs, and what the scene sets by hand.
	/// </summary>
	static readonly Dictionary<string, object> given = new Dictionary<string, object>();

	public static void Main()
	{
		Build();
		string line;
		while (!Activity.quitted && (line = Console.ReadLine()) != null)
		{
			var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (word.Length == 0 ? "" : word[0])
				{
				case "": break;
				case "down": Engine.Down(Number(word[1]), Number(word[2])); break;
				case "up": Engine.Up(); break;
				case "wait": Engine.Wait(Number(word[1])); break;
				case "nfc": Activity.Send("characterNFC", word[1]); break;
				case "show": Console.Write(Engine.Show()); break;
				default: throw new FormatException();
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.Error.WriteLine("unknown command: " + line);
			}
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The scene on an 800x480 screen, in the order the scripts need (datapipe first).
	/// </summary>
	public static void Build()
	{
		Engine.Clear();
		Screen.width = 800;
		Screen.height = 480;
		given.Clear();
		given["particle"] = Make(Engine.Prefab("particle"), null, typeof(particle));
		given["hittedanima"] = Make(Engine.Prefab("hittedanima"), null, typeof(hittedanima), typeof(GUITexture));
		given["bubble"] = Make(Engine.Prefab("bubble"), null, typeof(bubble), typeof(GUITexture));
		given["enemy03prime"] = Make(Engine.Prefab("enemy03prime"), "ENEMY5", typeof(enemyinc), typeof(GUITexture));
		given["moss"] = Make(Engine.Prefab("moss"), "ENEMY5", typeof(moss), typeof(GUITexture));
		given["bough"] = Make(Engine.Prefab("bough"), null, typeof(fallingtree), typeof(GUITexture));
		given["cbullet"] = Make(Engine.Prefab("cbullet"), null, typeof(chichibullet), typeof(GUITexture));
		given["bullet"] = Make(Engine.Prefab("bullet"), null, typeof(bullet), typeof(GUITexture));
		given["background"] = Make(Engine.Prefab("setmodelbackground"), null, typeof(setmodelbackground));
		// Each enemy type has its own death model, which plays that type's clip (E1Frus ...).
		for (var k = 1; k <= 4; k++)
		{
			given["enemytype"] = given["enermyType"] = k;
			given["modelenemy"] = Make(Engine.Prefab("modelenemy" + k), null, typeof(modelenemy), typeof(Animation));
			given["enermy0" + k] = Make(Engine.Prefab("enermy0" + k), "ENEMY" + k, typeof(enemy), typeof(GUITexture));
		}
		var models = new[] {"moppy", "ruru", "chichi", "perry"};
		for (var k = 0; k < 4; k++)
		{
			given["chartype"] = k;
			given["model" + models[k]] = Make(Engine.Prefab("model" + models[k]), null, typeof(modelplayer), typeof(Animation));
		}

		Make(new GameObject("SYSTEM"), "SYSTEM", typeof(datapipe));
		Make(new GameObject("AndroidManager"), "CONNECTION", typeof(AndroidManager));
		Make(new GameObject("BACKGROUND"), "BACKGROUND", typeof(totalbackground), typeof(Renderer)).renderer.material = new Material();
		for (var k = 0; k < 5; k++)
			Make(new GameObject("SOUND" + k), "SOUND" + k, typeof(sound));
		// A stage slot's icon and star are the stage picker's icon and star of that slot.
		var icons = new GUITexture[5];
		var stars = new GUITexture[5];
		for (var k = 0; k < 5; k++)
		{
			given["icon"] = icons[k] = Picture("stageicon" + k);
			given["star"] = stars[k] = Picture("stagestar" + k);
			Make(icons[k].gameObject, "STAGE" + (k + 1), typeof(_stageicon));
		}
		Make(new GameObject("CUT"), "CUT", typeof(cut));
		var title = Make(new GameObject("STARTING"), "STARTING", typeof(starting)).GetComponent<starting>();
		foreach (var button in new[] {title.option, title.play, title.setcharacter, title.buttonLeft})
		{
			var c = button.gameObject.AddComponent<clicked>();
			c.ui = button;
			Wire(c);
		}
		Make(new GameObject("OPTION"), "OPTION", typeof(option));
		given["stageicon"] = icons;
		given["stagestar"] = stars;
		Make(new GameObject("STAGE"), "STAGE", typeof(stage));
		// The player's picture is the one the game moves and shows.
		given["player"] = Picture("player");
		Make(new GameObject("GAME"), "GAME", typeof(game));
		given["idletexnum"] = 2;
		given["throwtexnum"] = 6;
		Make(((GUITexture)given["player"]).gameObject, "Player", typeof(player));
		Make(new GameObject("DIALOG"), "DIALOG", typeof(dialog));
		Make(new GameObject("SETCHARACTER"), "SETCHARACTER", typeof(setcharacter));
		Make(Picture("bulletarround").gameObject, null, typeof(bulletarround));
	}

	/// <summary>
	/// Gives the object its parts, a picture for its GUITexture, an AudioSource with a clip named
	/// after it and the script, wired.
	/// </summary>
	static GameObject Make(GameObject o, string tag, Type script, params Type[] parts)
	{
		o.tag = tag;
		foreach (var part in parts)
			o.AddComponent(part);
		if (o.guiTexture != null && o.guiTexture.texture == null)
			o.guiTexture.texture = new Texture { name = o.name };
		o.AddComponent<AudioSource>().clip = new AudioClip { name = o.name };
		Wire((MonoBehaviour)o.AddComponent(script));
		return o;
	}

	/// <summary>
	/// A GUITexture on an object of its own, named after the field, showing a picture of that name.
	/// </summary>
	static GUITexture Picture(string name)
	{
		var g = new GameObject(name).AddComponent<GUITexture>();
		g.texture = new Texture { name = name };
		return g;
	}

	/// <summary>
	/// Sets each public field the scene would: given values first, then by type; a GUITexture
	/// field named ...obj is the object's own.
	/// </summary>
	static void Wire(MonoBehaviour script)
	{
		foreach (var f in script.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
		{
			var n = f.Name;
			var count = sizes.TryGetValue(n, out var size) ? size : 2;
			object v = null;
			if (given.TryGetValue(n, out var g))
				v = g;
			else if (f.GetValue(script) != null)
				continue;
			else if (f.FieldType == typeof(Texture))
				v = new Texture { name = n };
			else if (f.FieldType == typeof(Texture[]))
				v = Enumerable.Range(0, count).Select(i => new Texture { name = n + i }).ToArray();
			else if (f.FieldType == typeof(AudioClip))
				v = new AudioClip { name = n };
			else if (f.FieldType == typeof(GUIStyle))
				v = new GUIStyle();
			else if (f.FieldType == typeof(Material))
				v = new Material();
			else if (f.FieldType == typeof(GUITexture))
				v = n.ToLower().EndsWith("obj") ? script.guiTexture : Picture(n);
			else if (f.FieldType == typeof(GUITexture[]))
				v = Enumerable.Range(0, count).Select(i => Picture(n + i)).ToArray();
			f.SetValue(script, v);
		}
	}
}
