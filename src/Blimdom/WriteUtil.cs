/*
 * Writes the settings file and the game save file under ProgramState.resourcePath as key:value
 * lines. The world save runs as a Task. The static constructor builds unstarted tasks for world
 * generation and saving. GetNewSaveThread supplies a fresh save task each time. SaveWorld writes
 * the four tile maps run-length encoded, then player fields, components, inventory and entities,
 * and finally updates the save state flags.
 */
using System.IO;
using System.Threading.Tasks;

namespace Game
{
	internal class WriteUtil
	{
		public static Task generationThread;
		public static Task saveThread;

		/// <summary>
		/// These tasks are created but not started. A Task can only be started once, so repeat
		/// saves need GetNewSaveThread.
		/// </summary>
		static WriteUtil()
		{
			generationThread = new Task(WorldGenerator.Start);
			saveThread = new Task(SaveWorld);
		}

		public static Task GetNewSaveThread()
		{
			// Resets savingTick to the same per-platform value SaveWorld sets when it finishes.
			ProgramState.savingTick = ProgramUtil.isWindows ? 15 : 40;

			return new Task(SaveWorld);
		}

		public static void SaveConfig()
		{
			// Overwrites any existing file. Booleans are written as on/off.
			using (StreamWriter sw = new StreamWriter(ProgramState.resourcePath + "blimdom.cfg"))
			{
				sw.WriteLine("language:" + ProgramState.language);
				sw.WriteLine("refreshLinuxWindowOnDraw:" + (ProgramState.refreshLinuxTerminalOnDraw ? "on" : "off"));
				sw.WriteLine("windowX:" + ProgramState.windowX.ToString());
				sw.WriteLine("windowY:" + ProgramState.windowY.ToString());
				sw.WriteLine("beeper:" + (ProgramState.beeperOn ? "on" : "off"));
			}
		}

		private static void SaveWorld()
		{
			ProgramUtil.SetMessage(ProgramState.text.GetText("saving"));

			using (StreamWriter sw = new StreamWriter(ProgramState.resourcePath + "blimdom.sav"))
			{
				sw.WriteLine("version:v0.11");

				sw.WriteLine(ObfuscationUtil.Collapse("ground:" + SerialiseMap(GameState.groundMap)));
				sw.WriteLine(ObfuscationUtil.Collapse("on:" + SerialiseMap(GameState.onMap)));
				sw.WriteLine(ObfuscationUtil.Collapse("air:" + SerialiseMap(GameState.airMap)));
				sw.WriteLine(ObfuscationUtil.Collapse("fog:" + SerialiseMap(GameState.fogMap)));

				sw.WriteLine("perspective:" + GameState.perspective);
				sw.WriteLine("playerX:" + GameState.playerX);
				sw.WriteLine("playerY:" + GameState.playerY);
				sw.WriteLine("playerZ:" + GameState.playerZ);
				sw.WriteLine("playerBlimp:" + GameState.playerBlimp);
				sw.WriteLine("inSettlement:" + GameState.inSettlement);
				sw.WriteLine("inObject:" + GameState.inObject);

				sw.WriteLine("glint:" + GameState.glint);

				sw.WriteLine("avatar:" + GameState.playerAvatar.Serialise());

				string line = "components:";

				// There are exactly nine component slots. Each is followed by a semicolon,
				// including the last.
				for (int c = 0; c < 9; c++)
				{
					line += GameState.components[c] + ";";
				}

				sw.WriteLine(ObfuscationUtil.Collapse(line));

				line = "inventory:";

				// Writes sixteen inventory rows, each stored as "first,second;".
				for (int c = 0; c < 16; c++)
				{
					line += GameState.inventory[c, 0] + "," + GameState.inventory[c, 1] + ";";
				}

				sw.WriteLine(ObfuscationUtil.Collapse(line));

				// Write adds no newline, so entity records follow each other directly. Null slots
				// are skipped.
				foreach (Entity entity in GameState.entities)
				{
					if (entity != null)
					{
						sw.Write(ObfuscationUtil.Collapse(entity.Serialise()));
					}
				}
			}

			// Set only after the using block has closed the file.
			ProgramState.saveDataAvailable = true;
			ProgramState.savingTick = ProgramUtil.isWindows ? 15 : 40;
			ProgramUtil.SetMessage(null);
			WorldGenerator.ClearMessages();
		}

		/// <summary>
		/// Run-length encodes a 1024x1024 map row by row as "bit,count," pairs. Runs are capped at
		/// 32000 so they fit a short. A map that is all true gives "1,32000," thirty-two times,
		/// then "1,24576,".
		/// </summary>
		private static string SerialiseMap(bool[,] map)
		{
			string line = "";

			bool value = map[0, 0];
			short runLength = 0;

			for (int y = 0; y < 1024; y++)
			{
				for (int x = 0; x < 1024; x++)
				{
					if (map[x, y] == value && runLength < 32000)
					{
						runLength++;
					}
					else
					{
						line += (value ? "1" : "0") + "," + runLength + ",";

						value = map[x, y];
						runLength = 1;
					}
				}
			}

			// Flushes the last run, so output always ends with a comma.
			line += (value ? "1" : "0") + "," + runLength  + ",";

			return line;
		}

		private static string SerialiseMap(short[,] map)
		{
			string line = "";

			const short ZERO = 0;

			// The first run starts at zero, not at map[0,0]. A nonzero first cell therefore emits
			// a leading "0,0," pair.
			short value = ZERO;
			short runLength = 0;

			for (int y = 0; y < 1024; y++)
			{
				for (int x = 0; x < 1024; x++)
				{
					if (map[x, y] == value && runLength < 32000)
					{
						runLength++;
					}
					else
					{
						line += value + "," + runLength + ",";

						value = map[x, y];
						runLength = 1;
					}
				}
			}

			line += value + "," + runLength + ",";

			return line;
		}

	}
}
