// Stand-in for the engine's Java bridge and for the game's Android activity behind it. The
// activity keeps the progress in a save file, hands it back to the object named AndroidManager,
// delivers NFC tags the same way, and ends the run when asked to quit.
using System.IO;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public virtual void Call(string methodName, params object[] args)
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		/// <summary>
		/// UnityPlayer.currentActivity is the game's activity.
		/// </summary>
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)(object)Activity.current;
		}
	}

	public class Activity : AndroidJavaObject
	{
		internal static readonly Activity current = new Activity();
		/// <summary>
		/// Where WriteLevels keeps the progress and ReadLevels finds it.
		/// </summary>
		public static string savefile = "levels.txt";
		public static bool quitted;

		public override void Call(string methodName, params object[] args)
		{
			if (methodName == "WriteLevels")
				File.WriteAllText(savefile, (string)args[0]);
			else if (methodName == "ReadLevels" && File.Exists(savefile))
				Send("SetLevels", File.ReadAllText(savefile));
			else if (methodName == "quitApplication")
				quitted = true;
		}

		/// <summary>
		/// Sends a message with a text to the object named AndroidManager, as the activity does.
		/// </summary>
		public static void Send(string methodName, string text)
		{
			var manager = Engine.Find("AndroidManager");
			if (manager != null)
				manager.SendMessage(methodName, text);
		}
	}
}
