/*
 * Helpers that drive the running scenes as a player would. They seed Unity's random generator,
 * load scenes through Host, click UI paths, press keys and step frames with Engine until a
 * condition holds, then read labels and cards. All tests share one Host scene and the GameMaster,
 * ControlButtons and MenuLayer singletons, so the assembly attribute turns test parallelization
 * off. Play, Turn and Board depend on the scene hierarchy under Table.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Drives the example's scenes the way a user does: clicks, keys and game time.
	static class Game
	{
		/// <summary>
		/// Scene-path prefixes that Click, Text and the tests join with child names.
		/// </summary>
		public const string Table = "UI Root/Table/";
		public const string Panel = "UI Root/Table/ControlButtons/";

		/// <summary>
		/// Seeding before the scene loads makes dealing and other random choices repeat from run to
		/// run.
		/// </summary>
		public static void Start(string scene = "Loading", int seed = 7)
		{
			UnityEngine.Random.InitState(seed);
			Host.Start(scene);
		}

		public static void Menu(int seed = 7)
		{
			Start("Loading", seed);
			Engine.Run(5f);
		}

		// through the menu to a new game; returns as soon as the players sit, before the first bet
		public static Player[] Play(int humans, int computers, int seed = 7)
		{
			Menu(seed);
			Click("UI Root/Menu/MenuOptions/PlayButton");
			Click("UI Root/Menu/Humans/Buttons/" + humans);
			// Waits for the menu to show the computer buttons; their names depend on the number of
			// humans picked.
			Engine.Run(1.5f);
			Click("UI Root/Menu/Computers/Buttons/" + computers);
			Until(() => Host.Find(Table + "GameMaster/Player") != null, 5f);
			return Players();
		}

		public static Player[] Players() { return GameMaster.instance.GetComponentsInChildren<Player>(); }

		/// <summary>
		/// Host.Click returns an empty string on success, and otherwise text that the failed
		/// assertion displays.
		/// </summary>
		public static void Click(string path) { Assert.Equal(string.Empty, Host.Click(path)); }

		public static void Key(KeyCode key)
		{
			Engine.PressKey(key);
			Engine.Frame();
		}

		public static void Until(Func<bool> condition, float seconds)
		{
			// The deadline is in game time, and each Engine.Frame advances it. The condition is
			// checked before the timeout, so it may still pass on the last frame.
			float end = Time.time + seconds;
			while (!condition())
			{
				Assert.True(Time.time < end, "timed out");
				Engine.Frame();
			}
		}

		// waits for the betting panel and returns the human it is shown for
		public static Player Turn(float seconds = 60f)
		{
			Until(() => ControlButtons.instance.gameObject.activeSelf, seconds);
			return GameMaster.instance.GetActivePlayer();
		}

		public static string Text(string path) { return Host.Find(path).GetComponent<UILabel>().text; }

		public static string Action(Player player) { return player.transform.Find("Action").GetComponent<UILabel>().text; }

		public static void Set(object target, string field, object value)
		{
			FieldInfo info = null;
			// Walks up the base types because GetField on the derived type does not return private
			// fields that a base class declares.
			for (Type type = target.GetType(); info == null; type = type.BaseType)
				info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			info.SetValue(target, value);
		}

		public static void SetCard(Card card, Card.CardInfo.Suit suit, int value) { Set(card, "cardInfo", new Card.CardInfo(suit, value)); }

		/// <summary>
		/// Transform enumerates only direct children, so this yields the board cards under
		/// GameMaster and not the cards held under the players.
		/// </summary>
		public static Card[] Board() { return GameMaster.instance.transform.Cast<Transform>().Select(t => t.GetComponent<Card>()).Where(c => c != null).ToArray(); }
	}
}
