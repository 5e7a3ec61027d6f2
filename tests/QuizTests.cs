/*
 * Tests play a level through scripted steps and check the crash quiz. A crash pauses time and
 * shows a parsed question whose three answer labels match its answers in any order. A right answer
 * resumes time and lifts the car by 3. A wrong answer returns the car to a saved checkpoint, or
 * ends on the defeat panel when none was reached. Click reads the expected answer from the
 * Camera's QuestionController, and SameSet compares answer lists without regard to order.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Job 22: the crash quiz, with the rules it rests on.</summary>
public class QuizTests : Play
{
	/// <summary>Taps the right or a wrong answer of the question on show.</summary>
	public static void Click(Play test, bool right)
	{
		string trueAnswer = Find("Camera").GetComponent<QuestionController>().trueAnswer;
		for (int k = 1; k <= 3; k++)
		{
			// Comparing the match with right picks the first matching label when right is true,
			// else the first non-matching one; if none qualifies, nothing is clicked.
			if ((Label("Answer" + k) == trueAnswer) == right)
			{
				test.Do("click Answer" + k);
				return;
			}
		}
	}

	[Fact]
	public void Crash_AsksAShuffledQuestion_TheRightAnswerGoesOnHigher()
	{
		PlayerPrefs.SetInt("Sound", 1);
		Open("Level1");
		Do("wait 0.02", "touch Roof Ground", "wait 0.02");

		Assert.Equal("Crash", Audio("SM").clip.name);
		Assert.Equal(0, Time.timeScale);
		// Finding the shown text among the questions parsed for "s" recovers its answers for
		// comparison.
		Question shown = new QuestionParser().GetQuestionList("s").Find(q => q.questionText == TextOf("QuestionText"));
		Assert.NotNull(shown);
		string[] answers = { Label("Answer1"), Label("Answer2"), Label("Answer3") };
		Assert.Equal(new[] { shown.answer1, shown.answer2, shown.answer3 }, answers, new SameSet());

		float y = CarAt.y;
		Click(this, true);
		Assert.Equal(1, Time.timeScale);
		// Compared to three decimal places.
		Assert.Equal(y + 3, CarAt.y, 3);
		Assert.False(Shown("Answer1"));

		// Leaving and touching the ground again makes a second crash, which offers no quiz and
		// loses.
		Do("leave Roof Ground", "touch Roof Ground", "wait 0.02");
		Assert.False(Shown("Answer1"));
		Assert.True(Shown("DefeatPanel"));
	}

	[Fact]
	public void Crash_WithACheckpoint_WrongAnswerAndLaterCrashesReturnThere()
	{
		Open("Level1");
		Do("down Forward", "wait 1", "touch Roof CheckPoint", "wait 0.02");
		float saved = CarAt.z;

		Do("wait 1", "touch Roof Ground", "wait 0.02");
		Click(this, false);
		Assert.Equal(saved, CarAt.z, 3);

		// A later crash skips the quiz and still returns to the checkpoint without defeat.
		Do("leave Roof Ground", "wait 1", "touch Roof Ground", "wait 0.02");
		Assert.False(Shown("Answer1"));
		Assert.Equal(saved, CarAt.z, 3);
		Assert.False(Shown("DefeatPanel"));
	}

	[Fact]
	public void Crash_WithoutACheckpoint_AWrongAnswerLoses()
	{
		Open("Level1");
		Do("touch Roof Ground", "wait 0.02");
		Click(this, false);
		Assert.True(Shown("DefeatPanel"));
	}

	[Fact]
	public void Quiz_OAndCKeysOpenAndCloseThePanel()
	{
		Open("Level1");
		Do("key O", "wait 0.02", "keyup O");
		Assert.True(Shown("Answer1"));
		Assert.Equal(0, Time.timeScale);
		Do("key C", "wait 0.02");
		Assert.False(Shown("Answer1"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Parser_AnItemMissingAnAnswerThrows()
	{
		string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Questionbroken.xml");
		File.WriteAllText(file, "<questions><item><questionText>Soru</questionText><answer1Text>A</answer1Text></item></questions>");
		try
		{
			Assert.Throws<System.NullReferenceException>(() => new QuestionParser().GetQuestionList("broken"));
		}
		finally
		{
			// Deleted even when the assertion fails, so no broken file stays behind.
			File.Delete(file);
		}
	}

	[Fact]
	public void Shuffle_KeepsAllThreeAnswers()
	{
		for (int i = 0; i < 20; i++)
		{
			List<string> answers = new List<string> { "a", "b", "c" };
			QuestionController.Shuffle(answers);
			Assert.Equal(new[] { "a", "b", "c" }, answers, new SameSet());
		}
	}

	class SameSet : IEqualityComparer<IEnumerable<string>>
	{
		public bool Equals(IEnumerable<string> a, IEnumerable<string> b)
		{
			// Sorted copies leave the inputs untouched; {b,a,c} and {c,b,a} both join to "a|b|c".
			List<string> x = new List<string>(a), y = new List<string>(b);
			x.Sort();
			y.Sort();
			return string.Join("|", x) == string.Join("|", y);
		}

		public int GetHashCode(IEnumerable<string> list)
		{
			// A constant hash sends every comparison on to Equals.
			return 0;
		}
	}
}
