/*
 * Rebuilds an FAQ tree under a given root node from XML in the layout DataWriter produces, reading
 * elements one by one in document order. A category element adds a folder node holding a new
 * Category to the root. A question element adds a node holding a new Question to the most recent
 * category node. Title, answer and code elements fill whichever object was created last.
 * documentTitle becomes the root's text, and lastUpdate goes into the shared ProjectProperty.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using FaqBuilder.Properties;

namespace FaqBuilder.Data
{
	public class DataReader
	{
		/// <summary>
		/// Passed to every Question this reader creates, and receives the lastUpdate value.
		/// </summary>
		ProjectProperty projectProperty = null;
		public DataReader(ProjectProperty projectProperty)
		{
			this.projectProperty = projectProperty;
		}

		/// <summary>
		/// Any error, including a missing file, passes to the caller, and the tree may then be
		/// partly filled.
		/// </summary>
		public void Read(string fileName, TreeNode root)
		{
			FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			Read(stream, root);
			stream.Close();
		}

		public void Read(Stream input, TreeNode root)
		{
			Category category = null;
			Question question = null;

			TreeNode currentCategoryNode = null;
			TreeNode currentQuestionNode = null;

			XmlTextReader reader = null;
			try
			{
				reader = new XmlTextReader(input);
				// With a null resolver, external DTDs and entities named in the input are not
				// fetched.
				reader.XmlResolver = null;

				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						if (reader.LocalName.Equals("question"))
						{
							question = new Question(projectProperty);

							currentQuestionNode = new TreeNode("", (int) TreeIcon.question, (int) TreeIcon.question);
							currentQuestionNode.Tag = question;
							// Needs an earlier category element; before one is seen,
							// currentCategoryNode is still null here.
							currentCategoryNode.Nodes.Add(currentQuestionNode);

						}
						else if (reader.LocalName.Equals("questionTitle"))
						{
							// ReadString consumes the element's text, so the loop's next Read
							// moves on to the following node.
							question.Title = reader.ReadString();
							currentQuestionNode.Text = question.Title;
						}
						else if (reader.LocalName.Equals("answer"))
						{
							question.Answer = reader.ReadString();
						}
						else if (reader.LocalName.Equals("code"))
						{
							question.Code = reader.ReadString();
						}
						else if (reader.LocalName.Equals("category"))
						{
							category = new Category();

							currentCategoryNode = new TreeNode("", (int) TreeIcon.folderBlue, (int) TreeIcon.folderBlue);
							currentCategoryNode.Tag = category;
							root.Nodes.Add(currentCategoryNode);

						}
						else if (reader.LocalName.Equals("categoryTitle"))
						{
							// Child elements fill the objects most recently created, so their
							// position in the file decides which category or question they belong
							// to.
							category.Title = reader.ReadString();
							currentCategoryNode.Text = category.Title;
						}
						else if (reader.LocalName.Equals("documentTitle"))
						{
							root.Text = reader.ReadString();
						}
						else if (reader.LocalName.Equals("lastUpdate"))
						{
							this.projectProperty.LastUpdate = reader.ReadString();
						}
				
					}
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
	}
}
