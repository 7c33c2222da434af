/*
 * NUnit test checking that a title assigned to a Category reads back unchanged.
 */
using NUnit.Framework;

using FaqBuilder.Data;

namespace FaqBuilder.Test
{
	[TestFixture]
	public class CategoryTest
	{
		[Test]
		public void titleTest()
		{
			Category test = new Category();
			test.Title = "title";

			Assert.AreEqual(test.Title, "title");
		}
	}
}
