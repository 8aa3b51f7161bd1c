/*
 * Checks the parsed game tables: every enum key has a row, conversation links resolve, every job
 * builds its skills, and an unknown conversation key is logged and read as NONE.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class DataTests : GameTest
{
	static void AssertEveryKey<T>(System.Collections.Generic.ICollection<T> keys)
	{
		// Passes only when the keys, sorted, are exactly the enum's declared values, so a missing
		// or extra row fails.
		Assert.Equal(Enum.GetValues(typeof(T)).Cast<T>(), keys.OrderBy(k => k));
	}

	[Fact]
	public void TheStartLoadsEveryRowAndEveryJobBuildsWithItsSkills()
	{
		DataManager data = DataManager.Instance;
		AssertEveryKey(data.ParsedClassDatasDict.Keys);
		AssertEveryKey(data.ParsedSkillDatasDict.Keys);
		AssertEveryKey(data.ParsedItemDatasDict.Keys);
		AssertEveryKey(data.ParsedPortraitDatasDict.Keys);
		AssertEveryKey(data.ParsedQuestDatasDict.Keys);
		Assert.All(data.ParsedConvoDatasDict.Values, c => Assert.True(c.nextKey == ConvoKeys.NONE || data.ParsedConvoDatasDict.ContainsKey(c.nextKey), c.key + " -> " + c.nextKey));
		// Three header rows precede the data, as the "h" lines show below, so a file with 103
		// non-empty lines should give 100 conversations.
		Assert.Equal(File.ReadAllLines(Path.Combine(Scenes.DataFolder, "ConvoData.txt")).Count(l => l.Length > 0) - 3, data.ParsedConvoDatasDict.Count);

		foreach (Classes.Job job in Enum.GetValues(typeof(Classes.Job)))
		{
			Character enemy = new Character(data.GetParsedClassData(job), data.GetParsedPortraitData(CharacterNames.Luna), Character.MAX_LEVEL, true);
			Assert.Equal(Classes.GetJobSkills(job).Select(s => s.skillDictionaryKey), enemy.skills.Select(s => s.skillDictionaryKey));
			Assert.All(enemy.skills, s => Assert.InRange(s.currentSkillLevel, 0, s.maxSkilllevel));
		}
	}

	[Fact]
	public void AConversationRowWithAnUnknownKeyIsLoggedAndReadAsNone()
	{
		// Standard error is captured around the parse and put back before the asserts, so later
		// output goes to the real stream.
		TextWriter stderr = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		ParsedConvoData row = ConvoParser.ParseConvoData("h\nh\nh\nNOT_A_KEY,PROLOGUE_00010,Luna,,,Hi\n").Single();
		Console.SetError(stderr);
		Assert.Equal(ConvoKeys.NONE, row.key);
		Assert.Equal(ConvoKeys.PROLOGUE_00010, row.nextKey);
		Assert.Contains("Cannot find ConvoKeys: NOT_A_KEY", log.ToString());
	}
}
