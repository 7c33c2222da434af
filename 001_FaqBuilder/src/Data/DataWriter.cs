/*
 * Writes the FAQ tree as indented UTF-8 XML. The root element is faq, with the root node's text as
 * documentTitle, one category element per child node and one question element per grandchild,
 * followed by today's date as lastUpdate. Node tags must be Category and Question objects at those
 * levels, or the casts throw. XML errors are shown in a dialog instead of being passed on, while
 * other exceptions propagate.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using WsLib.Forms;

namespace FaqBuilder.Data
{
	public class DataWriter
	{
		public DataWriter()
		{
		}

		public void Write(string fileName, TreeNode root)
		{
			// FileMode.Create replaces any existing file of that name.
			FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
			Write(stream, root);
			stream.Close();
		}

		public void Write(Stream output, TreeNode root)
		{
			XmlTextWriter writer = null;
			try
			{
				writer = new XmlTextWriter(output, Encoding.UTF8);

				//インデントができるようにする
				writer.Formatting = Formatting.Indented;

				//XML 宣言を書く
				writer.WriteStartDocument(true);

				//ルート要素を書く
				writer.WriteStartElement("faq");

				writer.WriteElementString("documentTitle", root.Text);

				foreach (TreeNode categoryNode in root.Nodes)
				{
					writer.WriteStartElement("category");
					Category category = (Category) categoryNode.Tag;
					writer.WriteElementString("categoryTitle", category.Title);
					foreach (TreeNode questionNode in categoryNode.Nodes)
					{
						writer.WriteStartElement("question");
						Question question = (Question) questionNode.Tag;
						writer.WriteElementString("questionTitle", question.Title);
						writer.WriteElementString("answer", question.Answer);
						writer.WriteElementString("code", question.Code);
						writer.WriteEndElement();

					}
					writer.WriteEndElement();
				}

				// Fixed format in every culture, e.g. 2024/03/05; the test compares against this same format.
				writer.WriteElementString("lastUpdate", DateTime.Now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));

				//ルート要素を閉じる
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Flush();
			}
			catch (XmlException ex)
			{
				// The error ends here, so Write(string) still returns normally and the file may
				// hold only part of the XML.
				ExceptionBox.Show(ex);
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
				}

			}
		}
	}
}
