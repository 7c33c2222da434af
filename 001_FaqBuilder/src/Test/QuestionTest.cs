/*
 * Checks that setting Title, Answer or Code on a Question marks its shared ProjectProperty as
 * changed, and that Clone copies all three values with their case kept.
 */
using NUnit.Framework;
using FaqBuilder.Data;
using FaqBuilder.Properties;

namespace FaqBuilder.Test
{
	/// <summary>
	/// Questionのテストクラス
	/// </summary>
	[TestFixture] public class QuestionTest
	{
		/// <summary>
		/// 変更フラグと Clone のテスト
		/// </summary>
		[Test] public void cloneTest()
		{
			ProjectProperty projectProperty = new ProjectProperty();
			Question a = new Question(projectProperty);
			// A fresh ProjectProperty starts unchanged, so the first assignment is what sets the
			// flag.
			Assert.AreEqual(projectProperty.Changed, false);
			
			a.Title = "Q";
			Assert.AreEqual(projectProperty.Changed, true);
			
			a.Answer = "PRECODE";
			Assert.AreEqual(projectProperty.Changed, true);
			
			a.Code = "CODE";
			Assert.AreEqual(projectProperty.Changed, true);

			Question b = a.Clone();
			Assert.AreEqual(b.Title, "Q");
			Assert.AreEqual(b.Answer, "PRECODE");
			Assert.AreEqual(b.Code, "CODE");

			// Comparing against lower-case strings confirms that the copies keep their case
			// exactly.
			Assert.AreNotEqual(b.Title, "q");
			Assert.AreNotEqual(b.Answer, "precode");
			Assert.AreNotEqual(b.Code, "code");

			// Cloning leaves the shared flag set rather than resetting it.
			Assert.AreEqual(projectProperty.Changed, true);
		}
	}
}
