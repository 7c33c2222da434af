/*
 * Round-trip test for ProjectProperty that sets five values, writes them to Test.Project.xml,
 * reads the file back into the same instance and checks each value.
 */
using NUnit.Framework;

using FaqBuilder.Properties;

namespace FaqBuilder.Test
{
	[TestFixture]
	public class ProjectReadWriteTest
	{
		[Test]
		public void Test()
		{
			ProjectProperty writeProperty = new ProjectProperty();

			writeProperty.ProjectName = "New Project";
			writeProperty.XslFileName = "Default.xsl";
			writeProperty.DataFileName = "Test.xml";
			writeProperty.OutputFileName = "Test.html";
			writeProperty.OutputEncoding = "shift-jis";

			writeProperty.Write("Test.Project.xml");

			writeProperty.Read("Test.Project.xml");


			// Only this assertion passes a message naming the field, which is shown if it fails.
			Assert.AreEqual("New Project", writeProperty.ProjectName, "ProjectName");
			Assert.AreEqual(writeProperty.XslFileName,"Default.xsl");
			Assert.AreEqual(writeProperty.DataFileName,"Test.xml");
			Assert.AreEqual(writeProperty.OutputFileName,"Test.html");
			Assert.AreEqual(writeProperty.OutputEncoding,"shift-jis");
		}
	}
}
