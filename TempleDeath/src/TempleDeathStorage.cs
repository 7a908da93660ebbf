/*
 * Storage variant for this game. Attach hands the base a factory, so the instance it creates is a
 * TempleDeathStorage. LoadDefaultOnlineScores seeds the online highscore list with 34 built-in
 * entries, all sharing one fixed timestamp and split across the three difficulties.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Base;
using Highscores2;
using PlatformBase;

namespace TempleDeath
{
	public class TempleDeathStorage: Storage
	{
		new public static Storage Attach(Game game, bool autosave)
		{
			return Storage.AttachInternal(game, autosave, delegate()
			                              {
			                              	return new TempleDeathStorage();
			                              });
		}
		
		protected override void LoadDefaultOnlineScores()
		{
			DateTime now;
			string[] names;
			string levelStr;
			Highscore hs;
			
			now = new DateTime(2011, 4, 1, 12, 34, 56);

			// for highscore, lower rank should be displayed first
			// after 5 games, time should never reach -60

			names = new string[] {"EldanexGaming", "- HeroicKnight -", "- 6blueBirdz -", "- bunkerBustah -", "- BladeJumper -", "- HardcoreKnight -", "- PrincessPink -", "- gOblinN00b -", "- Evil NOObz0r -", "- 0ct0pussor -", "- CrabZola -", "- S3aHors3 -", "- Ghostarap -", "- Fun Game -", "- I luv Fox1e -", "- AmJack -", "- BoussZeCat -", "- F4tMUst4che -", "- PrivateRhino -", "- luvXBLIGxxx -", "- BlackSimba -", "- PeaceAndLove -", "- GoldSorcery -", "- WhoNeedSword -", "- LavaPitsFTW -", "- lameDUCK -", "- SuckyPunch -", "- bUnKeRbUsTeR -", "- GroomBoy -", "- XNA -", "- izDaBomb -", "- SuperToffu -", "- JumpNsuck -", "- OhnoIdied -"};
			// The three game types are registered under the gametypes lock before any score that
			// refers to them is added.
			lock (gametypes)
			{

				AddGameType(EGamerLevel.Easy.ToString());
				AddGameType(EGamerLevel.Medium.ToString());
				AddGameType(EGamerLevel.HardCore.ToString());

			}
			
			for (int i = 0; i < names.Length; i++)
			{
				
				levelStr = "";

				// With 34 names the thresholds are 22 and 11, so indices 0 to 11 are Easy, 12 to
				// 22 Medium and 23 to 33 HardCore.
				if (i > 2 * names.Length / 3)
				{
					levelStr = EGamerLevel.HardCore.ToString();
				}
				else if (i > names.Length / 3)
				{
					levelStr = EGamerLevel.Medium.ToString();
				}
				else
				{
					levelStr = EGamerLevel.Easy.ToString();
				}

				// Index 0 gives -100 hits, -500 s and completion 1; index 33 gives -67, -335 and
				// 5. Later entries rank higher.
				hs = new Highscore(now, names[i], levelStr, -100 + i, i*5-500, (int)(i*0.15f)+1, "");

				onlineHighscores.Add(hs);
				
			}

		}
	}
}
