/*
 * Round-trip test that builds a tree with one category and one question and writes it to
 * test.data.xml with DataWriter. It then reads the file into a fresh tree with DataReader. Finally
 * it checks the titles, answer and code, and the lastUpdate date placed in the shared
 * ProjectProperty.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using NUnit.Framework;

using FaqBuilder.Data;
using FaqBuilder.Properties;

namespace FaqBuilder.Test
{
	[TestFixture]
	public class DataReadWriteTest
	{
		[Test]
		public void Test()
		{
			ProjectProperty projectProperty = new ProjectProperty();
			#region データノードの用意
			TreeView view = new TreeView();
			// DataWriter stores this text as documentTitle and DataReader puts it back on the new
			// root.
			view.Nodes.Add(new TreeNode("Project"));

			Category category = new Category();
			category.Title = "c1Title";
			TreeNode categoryNode = new TreeNode();
			categoryNode.Tag = category;
			view.Nodes[0].Nodes.Add(categoryNode);

			Question question = new Question(projectProperty);
			question.Title = "q1";
			question.Answer = "q1Answer";
			question.Code = "q1Code";
			TreeNode questionNode = new TreeNode();
			questionNode.Tag = question;
			categoryNode.Nodes.Add(questionNode);

			DataWriter writer = new DataWriter();
			writer.Write("test.data.xml", view.Nodes[0]);

			DataReader reader = new DataReader(projectProperty);
			view.Nodes.Clear();
			view = new TreeView();
			view.Nodes.Add(new TreeNode("Project"));
			reader.Read("test.data.xml", view.Nodes[0]);

			#endregion

			Assert.AreEqual(view.Nodes[0].Text, "Project");
			Assert.AreEqual(((Category) view.Nodes[0].Nodes[0].Tag).Title, "c1Title");
			Assert.AreEqual(((Question) view.Nodes[0].Nodes[0].Nodes[0].Tag).Title, "q1");
			Assert.AreEqual(((Question) view.Nodes[0].Nodes[0].Nodes[0].Tag).Code, "q1Code");
			Assert.AreEqual(((Question) view.Nodes[0].Nodes[0].Nodes[0].Tag).Answer, "q1Answer");
			// Uses the writer's date format for today; if midnight passes between the write and
			// this check, the dates differ.
			Assert.AreEqual(DateTime.Now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture), projectProperty.LastUpdate);
		}
	}
}
