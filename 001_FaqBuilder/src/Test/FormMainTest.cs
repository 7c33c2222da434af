/*
 * Runs the whole program in-process and checks it end to end, reaching FormMain's private controls
 * by reflection. A Windows Forms timer started in SetUp polls for modal windows. A modal dialog
 * blocks the click that opened it, so each answer must be queued with OnDialog before that click,
 * in the order the dialogs will appear, and it then runs inside the dialog's own message loop. A
 * modal window with no queued answer is closed after five seconds, and its title fails the test in
 * TearDown. Some tests start outside processes and rely on chmod, a ':'-separated PATH and
 * /usr/bin/python3.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using NUnit.Framework;

using FaqBuilder.Data;
using FaqBuilder.Properties;

namespace FaqBuilder.Test
{
	/// <summary>
	/// Drives FormMain through its menus, toolbar, context menu and dialogs, as a user would.
	/// Each test starts the program with property.xml pointing the default project folder at a
	/// folder of its own.
	/// </summary>
	[TestFixture]
	public class FormMainTest
	{
		/// <summary>
		/// Per-test project folder, named with a GUID under the temp path and removed with all its
		/// contents in TearDown.
		/// </summary>
		private string folder;
		/// <summary>
		/// The running main window; Start replaces it, and TearDown closes whichever one is
		/// current.
		/// </summary>
		private FormMain form;
		/// <summary>
		/// Answers for modal windows, taken first in, first out by AnswerDialog, one per window
		/// that opens.
		/// </summary>
		private Queue<Action<Form>> answers = new Queue<Action<Form>>();
		/// <summary>
		/// Titles of modal windows that were closed because no answer was queued; TearDown fails
		/// the test if any are recorded.
		/// </summary>
		private List<string> unexpected = new List<string>();
		private System.Windows.Forms.Timer dialogTimer;
		/// <summary>
		/// The unanswered modal window being timed; since holds when it was first seen, and
		/// together they give it five seconds before it is closed.
		/// </summary>
		private Form waiting;
		private DateTime since;

		[SetUp]
		public void SetUp()
		{
			// The "N" format gives 32 hex digits without dashes, so each test gets a fresh folder
			// name.
			folder = Path.Combine(Path.GetTempPath(), "FaqBuilderTest" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Property property = new Property();
			property.DefaultProjectLocation = folder;
			// Writes the program settings, so the FormMain started by the test uses this folder as
			// its default project location.
			property.Write();
			answers.Clear();
			unexpected.Clear();
			// A Windows Forms timer ticks on the UI thread, including inside a modal dialog's
			// message loop, which is where AnswerDialog has to run.
			dialogTimer = new System.Windows.Forms.Timer();
			dialogTimer.Interval = 50;
			dialogTimer.Tick += AnswerDialog;
			dialogTimer.Start();
		}

		[TearDown]
		public void TearDown()
		{
			if (form != null && !form.IsDisposed)
			{
				// Clearing Changed keeps Close from asking whether to save, a prompt that no
				// queued answer would handle.
				if (Get<ProjectProperty>(form, "projectProperty") != null)
				{
					Get<ProjectProperty>(form, "projectProperty").Changed = false;
				}
				form.Close();
				form.Dispose();
			}
			dialogTimer.Dispose();
			// The folder is deleted before the assertion, so cleanup still happens when unexpected
			// windows fail the test.
			Directory.Delete(folder, true);
			Assert.IsEmpty(unexpected, "windows that no one expected");
		}

		#region Helpers

		private FormMain Start()
		{
			// Show followed by DoEvents lets load-time work, such as reopening the last project,
			// finish before the test goes on.
			form = new FormMain();
			form.Show();
			Application.DoEvents();
			return form;
		}

		private static T Get<T>(object owner, string name)
		{
			// Reads a non-public instance field by reflection. A wrong name makes GetField return
			// null, and the call then throws NullReferenceException.
			return (T) owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static void Call(object owner, string name, params object[] args)
		{
			// Used to raise protected handlers such as OnKeyPress, OnKeyDown and OnDragDrop
			// directly on a control.
			owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
		}

		/// <summary>
		/// Clicks a menu item, toolbar button or context menu item of the main window.
		/// </summary>
		private void Click(string name)
		{
			object item = Get<object>(form, name);
			// An item may be a classic MenuItem or a ToolStripItem. If the click opens a modal
			// window, PerformClick returns only after that window closes.
			if (item is MenuItem)
			{
				((MenuItem) item).PerformClick();
			}
			else
			{
				((ToolStripItem) item).PerformClick();
			}
			Application.DoEvents();
		}

		/// <summary>
		/// Answers the next modal window that opens: the answer runs inside its modal loop.
		/// </summary>
		private void OnDialog(Action<Form> answer)
		{
			// Must be called before the action that opens the window, because that action blocks
			// until the window closes.
			answers.Enqueue(answer);
		}

		/// <summary>
		/// Runs the waiting answer on an open modal window; one that no answer waits for is
		/// closed after some seconds and fails the test.
		/// </summary>
		private void AnswerDialog(object sender, EventArgs e)
		{
			Form open = null;
			// If several forms are modal, the last one listed is the one answered.
			foreach (Form each in Application.OpenForms)
			{
				if (each.Modal)
				{
					open = each;
				}
			}
			if (open == null)
			{
				return;
			}
			// An answer is applied to whichever modal window is open when it is dequeued, so the
			// queue order must match the order the windows appear.
			if (answers.Count > 0)
			{
				answers.Dequeue()(open);
			}
			else if (open != waiting)
			{
				// The first tick on a new unanswered window starts its clock; at 50 ms per tick,
				// about 100 ticks pass before it is closed.
				waiting = open;
				since = DateTime.Now;
			}
			else if (DateTime.Now - since > TimeSpan.FromSeconds(5))
			{
				unexpected.Add(open.Text);
				open.Close();
			}
		}

		private void Answer(DialogResult result)
		{
			// Setting DialogResult on a modal form closes it and makes ShowDialog return that
			// result.
			OnDialog(delegate(Form box) { box.DialogResult = result; });
		}

		private TreeView Tree
		{
			get { return Get<TreeView>(form, "treeViewMain"); }
		}

		/// <summary>
		/// Answers the new-project dialog with the name and OK; the tests then expect
		/// NAME.project.xml and NAME.data.xml in the default folder.
		/// </summary>
		private void NewProject(string name)
		{
			OnDialog(delegate(Form dialog)
			{
				Get<TextBox>(dialog, "textBoxProjectName").Text = name;
				Get<Button>(dialog, "buttonOk").PerformClick();
			});
			Click("newProjectToolStripMenuItem");
		}

		private void FileDialog(string dialogName, string fileName)
		{
			// The answer treats the dialog as a Form. The ComboBox whose text lacks "(*", unlike a
			// file-type filter entry, receives the full path, and then the Save or Open button is
			// clicked.
			Get<FileDialog>(form, dialogName).InitialDirectory = Path.GetDirectoryName(fileName);
			OnDialog(delegate(Form dialog)
			{
				foreach (Control control in dialog.Controls)
				{
					if (control is ComboBox && !control.Text.Contains("(*"))
					{
						control.Text = fileName;
					}
				}
				foreach (Control control in dialog.Controls)
				{
					if (control is Button && (control.Text == "Save" || control.Text == "Open"))
					{
						((Button) control).PerformClick();
					}
				}
			});
		}

		private void ListProjectsAndLoad(string fileName, params Action<Form>[] then)
		{
			// Queued first because the project list opens first; the then answers follow for any
			// windows that open during loading, such as an error box.
			OnDialog(delegate(Form dialog)
			{
				ListBox list = Get<ListBox>(dialog, "listBoxProjects");
				list.SelectedItem = fileName;
				Get<Button>(dialog, "buttonOk").PerformClick();
			});
			foreach (Action<Form> answer in then)
			{
				OnDialog(answer);
			}
			Click("listProjectsToolStripMenuItem");
		}

		private void Options(Action<Form> edit)
		{
			OnDialog(delegate(Form dialog)
			{
				edit(dialog);
				// Edits and assertions run inside the options dialog before OK applies them.
				Get<Button>(dialog, "buttonOk").PerformClick();
			});
			Click("options2ToolStripMenuItem");
		}

		private void Type(string textBox, string text)
		{
			Get<TextBox>(form, textBox).Text = text;
		}

		private Question QuestionOf(TreeNode node)
		{
			return (Question) node.Tag;
		}

		/// <summary>
		/// A project "Faq" with category "Alpha" holding q1 and q2, and category "Beta" holding q3.
		/// </summary>
		private void TwoCategories()
		{
			Start();
			NewProject("Faq");
			foreach (string category in new string[] { "Alpha", "Beta" })
			{
				// Each new category becomes the selected node, so typing into textBoxTitle renames
				// it.
				Click("addCategoryToolStripMenuItem");
				Type("textBoxTitle", category);
			}
			string[][] questions = { new string[] { "q1", "q2" }, new string[] { "q3" } };
			for (int i = 0; i < 2; i++)
			{
				foreach (string question in questions[i])
				{
					// Nodes[0] is the project root, and its children are the categories in the
					// order they were added.
					Tree.SelectedNode = Tree.Nodes[0].Nodes[i];
					Click("addQuestionToolStripMenuItem");
					Type("textBoxTitle", question);
					Type("textBoxAnswer", question + " answer");
				}
			}
		}

		private string[] Titles(TreeNode node)
		{
			string[] titles = new string[node.Nodes.Count];
			for (int i = 0; i < titles.Length; i++)
			{
				titles[i] = node.Nodes[i].Text;
			}
			return titles;
		}

		/// <summary>
		/// Saving first clears Changed, so closing asks nothing; Start then puts a fresh window in
		/// form before loading from the list.
		/// </summary>
		private void SaveAndReload(string projectFileName)
		{
			Click("toolStripButtonSaveProject");
			form.Close();
			Start();
			ListProjectsAndLoad(projectFileName);
		}

		#endregion

		[Test]
		public void StartRestoresWindowAndReopensLastProject()
		{
			Start();
			NewProject("Faq1");
			// A new project writes both its project file and its data file at once.
			Assert.IsTrue(File.Exists(Path.Combine(folder, "Faq1.project.xml")));
			Assert.IsTrue(File.Exists(Path.Combine(folder, "Faq1.data.xml")));
			Assert.AreEqual("FAQ Builder - Faq1 -", form.Text);
			form.Close();

			// Reads the settings the closed window saved, then overwrites the geometry so the next
			// Start can be checked against known values.
			Property property = new Property();
			property.Read();
			Assert.AreEqual(Path.Combine(folder, "Faq1.project.xml"), property.StartProjectFileName);
			property.Left = 30;
			property.Top = 40;
			property.Width = 700;
			property.Height = 500;
			property.TreeWidth = 150;
			property.CodeEditorHeight = 120;
			property.Write();

			Start();
			Assert.AreEqual(new System.Drawing.Rectangle(30, 40, 700, 500), form.Bounds);
			Assert.AreEqual(150, Tree.Width);
			Assert.AreEqual(120, Get<Panel>(form, "panelCodeEdit").Height);
			Assert.AreEqual("Faq1", Tree.Nodes[0].Text);
			Assert.AreEqual("FAQ Builder - Faq1 -", form.Text);
			Assert.IsTrue(Tree.Enabled);
			Assert.IsTrue(Get<ToolStripMenuItem>(form, "editToolStripMenuItem").Enabled);
		}

		[Test]
		public void OptionsShowAndStoreProjectAndProgramSettings()
		{
			Start();
			NewProject("Faq1");
			string output = Path.Combine(folder, "typed.html");
			Options(delegate(Form dialog)
			{
				Assert.AreEqual("Faq1", Get<TextBox>(dialog, "textBoxProjectName").Text);
				Assert.AreEqual(folder, Get<TextBox>(dialog, "textBoxDefaultProjectFolder").Text);
				Assert.AreEqual(Path.Combine(folder, "Faq1.html"), Get<TextBox>(dialog, "textBoxOutputFileName").Text);
				ComboBox encoding = Get<ComboBox>(dialog, "comboBoxOutputEncoding");
				Assert.AreEqual("utf-8", encoding.SelectedItem);

				// Raises the key press directly; the encoding box must mark it handled so free
				// text can't replace the choice from the list.
				KeyPressEventArgs key = new KeyPressEventArgs('x');
				Call(encoding, "OnKeyPress", key);
				Assert.IsTrue(key.Handled, "typed text must not land in the encoding box");
				// Index 1 picks another encoding from the list; only the project name, output path
				// and FTP site are read back afterwards.
				encoding.SelectedIndex = 1;

				Get<TextBox>(dialog, "textBoxProjectName").Text = "Renamed";
				Get<TextBox>(dialog, "textBoxOutputFileName").Text = output;
				Get<TextBox>(dialog, "textBoxFtpSite").Text = "127.0.0.1:2121/";
			});
			// The title follows the renamed project at once, before any save.
			Assert.AreEqual("FAQ Builder - Renamed -", form.Text);
			Click("saveProjectToolStripMenuItem");
			form.Close();

			// The project name and output path come from the project file, while the FTP site is a
			// program setting in property.xml.
			ProjectProperty project = new ProjectProperty();
			project.Read(Path.Combine(folder, "Faq1.project.xml"));
			Assert.AreEqual("Renamed", project.ProjectName);
			Assert.AreEqual(output, project.OutputFileName);
			Property property = new Property();
			property.Read();
			Assert.AreEqual("127.0.0.1:2121/", property.FtpSite);
		}

		[Test]
		public void EditedTreeIsSavedAndLoadedBack()
		{
			TwoCategories();
			// Context menu: a category, then a question in it, with its texts.
			Click("menuItemContextAddCategory");
			Assert.AreEqual("New Category", Tree.SelectedNode.Text);
			Assert.AreSame(Tree.Nodes[0], Tree.SelectedNode.Parent);
			Type("textBoxTitle", "Gamma");
			Click("menuItemContextAddQuestion");
			Assert.AreEqual("New Question", Tree.SelectedNode.Text);
			Assert.AreSame(Tree.Nodes[0].Nodes[2], Tree.SelectedNode.Parent);
			Type("textBoxTitle", "Gamma q");
			Type("textBoxAnswer", "Gamma answer");
			Type("textBoxCode", "int i = 0;");
			Assert.IsTrue(Get<ProjectProperty>(form, "projectProperty").Changed);
			// A question added while a question is selected goes to that question's category.
			Click("toolStripButtonNewItem");
			Assert.AreSame(Tree.Nodes[0].Nodes[2], Tree.SelectedNode.Parent);
			// Yes answers the delete confirmation and removes the question just added.
			Answer(DialogResult.Yes);
			Click("toolStripButtonDeleteItem");

			Tree.SelectedNode = Tree.Nodes[0].Nodes[0].Nodes[1];
			Click("duplicateQuestionToolStripMenuItem");
			// Duplicating q2 inserts the copy right after it.
			Assert.AreEqual(new string[] { "q1", "q2", "q2" }, Titles(Tree.Nodes[0].Nodes[0]));
			Tree.SelectedNode = Tree.Nodes[0].Nodes[0].Nodes[0];
			// Moving q1 down swaps it with its next sibling: q1, q2, q2 becomes q2, q1, q2.
			Click("moveDownToolStripMenuItem");
			Assert.AreEqual(new string[] { "q2", "q1", "q2" }, Titles(Tree.Nodes[0].Nodes[0]));
			Tree.SelectedNode = Tree.Nodes[0].Nodes[1];
			Click("menuItemContextMoveUp");
			// Beta moves above Alpha, and Gamma stays last.
			Assert.AreEqual(new string[] { "Beta", "Alpha", "Gamma" }, Titles(Tree.Nodes[0]));
			Tree.SelectedNode = Tree.Nodes[0];
			// Typing with the root selected renames the project's root node.
			Type("textBoxTitle", "My FAQ");

			// Mono's message box keeps its text in msgbox_text.
			string count = null;
			OnDialog(delegate(Form box) { count = Get<string>(box, "msgbox_text"); box.Close(); });
			Click("countQuestionsToolStripMenuItem");
			// Five questions: q1, q2 and its duplicate, q3, and Gamma q; the question added and
			// then deleted is not counted.
			Assert.AreEqual("Total Questions are 5 now.", count);

			SaveAndReload("Faq.project.xml");
			TreeNode root = Tree.Nodes[0];
			Assert.AreEqual("My FAQ", root.Text);
			Assert.AreEqual(new string[] { "Beta", "Alpha", "Gamma" }, Titles(root));
			// Alpha is now the second category, so its questions are under Nodes[1].
			Assert.AreEqual(new string[] { "q2", "q1", "q2" }, Titles(root.Nodes[1]));
			Question gamma = QuestionOf(root.Nodes[2].Nodes[0]);
			Assert.AreEqual("Gamma q", gamma.Title);
			Assert.AreEqual("Gamma answer", gamma.Answer);
			Assert.AreEqual("int i = 0;", gamma.Code);
			// A fresh load leaves the project marked unchanged.
			Assert.IsFalse(Get<ProjectProperty>(form, "projectProperty").Changed);
		}

		[Test]
		public void DeleteItemRemovesOnlyAfterYes()
		{
			TwoCategories();
			Tree.SelectedNode = Tree.Nodes[0].Nodes[0].Nodes[0];
			Answer(DialogResult.No);
			// No leaves q1 in place; the same item is deleted next, after Yes.
			Click("menuItemContextDeleteItem");
			Assert.AreEqual(new string[] { "q1", "q2" }, Titles(Tree.Nodes[0].Nodes[0]));

			Answer(DialogResult.Yes);
			Click("menuItemContextDeleteItem");
			Assert.AreEqual(new string[] { "q2" }, Titles(Tree.Nodes[0].Nodes[0]));

			Tree.SelectedNode = Tree.Nodes[0].Nodes[1];
			Answer(DialogResult.Yes);
			// The Delete key on a category, after Yes, removes Beta together with its question.
			Call(Tree, "OnKeyDown", new KeyEventArgs(Keys.Delete));
			Assert.AreEqual(new string[] { "Alpha" }, Titles(Tree.Nodes[0]));

			// The Delete key asks nothing and removes nothing on the root, whose menu items are off.
			Tree.SelectedNode = Tree.Nodes[0];
			// No answer is queued here: a prompt would stay open for five seconds, then be closed
			// and reported in TearDown.
			Call(Tree, "OnKeyDown", new KeyEventArgs(Keys.Delete));
			Assert.AreEqual(1, Tree.Nodes.Count);

			SaveAndReload("Faq.project.xml");
			Assert.AreEqual(new string[] { "Alpha" }, Titles(Tree.Nodes[0]));
			Assert.AreEqual(new string[] { "q2" }, Titles(Tree.Nodes[0].Nodes[0]));
		}

		[Test]
		public void DraggedQuestionMovesToCategoryOrAfterQuestion()
		{
			TwoCategories();
			TreeNode alpha = Tree.Nodes[0].Nodes[0];
			TreeNode beta = Tree.Nodes[0].Nodes[1];
			// A question dropped on a category goes to the end of that category, so Beta becomes
			// q3, q1.
			Drop(alpha.Nodes[0], beta);
			Assert.AreEqual(new string[] { "q2" }, Titles(alpha));
			Assert.AreEqual(new string[] { "q3", "q1" }, Titles(beta));

			// A question dropped on another question is placed right after it, and its Question
			// data travels with the node.
			Drop(beta.Nodes[0], alpha.Nodes[0]);
			Assert.AreEqual(new string[] { "q2", "q3" }, Titles(alpha));
			Assert.AreEqual(new string[] { "q1" }, Titles(beta));
			Assert.AreEqual("q3 answer", QuestionOf(alpha.Nodes[1]).Answer);
		}

		private void Drop(TreeNode source, TreeNode target)
		{
			// Expanding all nodes and letting layout run gives the target node real bounds.
			Tree.ExpandAll();
			Application.DoEvents();
			// DragEventArgs carries screen coordinates, so a point 4 pixels into the target's row,
			// at half its height, is converted from tree coordinates.
			System.Drawing.Point point = Tree.PointToScreen(new System.Drawing.Point(
				target.Bounds.X + 4, target.Bounds.Y + target.Bounds.Height / 2));
			// The payload is the TreeNode itself, wrapped in a DataObject, and Move is the effect
			// the drop receives.
			DragEventArgs e = new DragEventArgs(new DataObject(source), 0, point.X, point.Y,
				DragDropEffects.All, DragDropEffects.Move);
			Call(Tree, "OnDragDrop", e);
		}

		[Test]
		public void SaveAsWritesChosenFileThatLoadsBack()
		{
			TwoCategories();
			string saveAs = Path.Combine(folder, "Copy.project.xml");
			// The save dialog's answer is queued before the click that opens it.
			FileDialog("saveProjectDialog", saveAs);
			Click("saveProjectAsToolStripMenuItem");
			Assert.IsTrue(File.Exists(saveAs));
			// The data file takes the project file's name: Copy.project.xml goes with
			// Copy.data.xml.
			Assert.IsTrue(File.Exists(Path.Combine(folder, "Copy.data.xml")));
			form.Close();

			Start();
			FileDialog("openProjectDialog", saveAs);
			Click("toolStripButtonOpenProject");
			Assert.AreEqual(new string[] { "Alpha", "Beta" }, Titles(Tree.Nodes[0]));
			Assert.AreEqual(new string[] { "q1", "q2" }, Titles(Tree.Nodes[0].Nodes[0]));

			// Later saves follow the chosen file.
			Click("addCategoryToolStripMenuItem");
			Click("saveProjectToolStripMenuItem");
			ProjectProperty copy = new ProjectProperty();
			copy.Read(saveAs);
			// Reads the saved data into a detached root to count categories without the form:
			// Alpha, Beta and the new one make 3.
			TreeNode root = new TreeNode();
			new DataReader(copy).Read(copy.ProjectDataFilePath, root);
			Assert.AreEqual(3, root.Nodes.Count);

			// A project or data file that can't be read leaves the open project as it was.
			File.WriteAllText(Path.Combine(folder, "Bad.project.xml"), "<property>");
			// Half.project.xml is a copy of the valid project file that points at Half.data.xml,
			// whose XML is cut off, so loading fails only at the data file.
			File.WriteAllText(Path.Combine(folder, "Half.project.xml"), File.ReadAllText(saveAs).Replace("Copy.data", "Half.data"));
			File.WriteAllText(Path.Combine(folder, "Half.data.xml"), "<faq><category><categoryTitle>Half</categoryTitle>");
			foreach (string broken in new string[] { "Bad.project.xml", "Half.project.xml" })
			{
				string caption = null;
				ListProjectsAndLoad(broken, delegate(Form box) { caption = box.Text; box.Close(); });
				// The follow-up answer records the error box's caption, which must be the
				// exception's type name.
				Assert.AreEqual("XmlException", caption, broken);
				Assert.AreEqual(new string[] { "Alpha", "Beta", "New Category" }, Titles(Tree.Nodes[0]), broken);
				Assert.AreEqual(saveAs, Get<ProjectProperty>(form, "projectProperty").ProjectPropertyFilePath, broken);
			}
		}

		[Test]
		public void ExportWritesHtmlInEachEncodingAndOpensIt()
		{
			string opened = Path.Combine(folder, "opened.txt");
			string bin = Path.Combine(folder, "bin");
			Directory.CreateDirectory(bin);
			// A script named xdg-open, placed first on PATH, writes its first argument to
			// opened.txt, so the test can see which file the export asked to open.
			File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
			Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
			try
			{
				TwoCategories();
				Tree.SelectedNode = Tree.Nodes[0].Nodes[1].Nodes[0];
				Type("textBoxTitle", "日本語の質問");
				Type("textBoxCode", "a < b");
				ProjectProperty project = Get<ProjectProperty>(form, "projectProperty");
				// Loops over every encoding the options dialog offers and reads the output back in
				// that same encoding.
				foreach (string encoding in Get<ComboBox>(new FormOptions(), "comboBoxOutputEncoding").Items)
				{
					project.OutputEncoding = encoding;
					File.Delete(opened);
					Click("exportToHTMLToolStripMenuItem");
					string html = File.ReadAllText(project.OutputFileName, Encoding.GetEncoding(encoding));
					// Checks the title, the plain and non-ASCII texts, the code escaped inside
					// pre, and today's date in invariant yyyy/MM/dd form.
					foreach (string text in new string[] { "<title>Faq</title>", "Alpha", "Beta", "q1", "q2 answer", "日本語の質問", "<pre>a &lt; b</pre>", DateTime.Now.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture) })
					{
						StringAssert.Contains(text, html, encoding);
					}
					// The opener runs as a separate process, so the test waits up to 100 × 50 ms,
					// about five seconds, for its file.
					for (int i = 0; i < 100 && !File.Exists(opened); i++)
					{
						Thread.Sleep(50);
					}
					Assert.AreEqual(project.OutputFileName, File.ReadAllText(opened).Trim());
				}

				// Cancelling the output file dialog opens no browser.
				File.Delete(opened);
				// An empty output file name makes the export ask for one first.
				project.OutputFileName = "";
				Answer(DialogResult.Cancel);
				Click("toolStripButtonCompile");
				// The one-second pause gives any opener that was started time to write its file.
				Thread.Sleep(1000);
				Assert.IsFalse(File.Exists(opened));
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}

		[Test]
		public void CompileAndUploadPutsPageOnFtpServer()
		{
			string served = Path.Combine(folder, "served");
			Directory.CreateDirectory(served);
			// Binding to port 0 lets the system choose a free port, which is then released and
			// handed to the FTP server.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			// -w gives the user write access so the upload can land in served.
			Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
				"-m pyftpdlib -i 127.0.0.1 -p " + port + " -u faq -P secret -d " + served + " -w") { UseShellExecute = false, RedirectStandardError = true });
			// Reading stderr asynchronously keeps its pipe drained while the server runs.
			server.ErrorDataReceived += delegate { };
			server.BeginErrorReadLine();
			try
			{
				// Polls the port up to 100 times, 100 ms apart, until the server accepts a
				// connection.
				for (int i = 0; i < 100; i++)
				{
					try { new TcpClient("127.0.0.1", port).Close(); break; }
					catch (SocketException) { Thread.Sleep(100); }
				}
				TwoCategories();
				foreach (string password in new string[] { "wrong", "secret" })
				{
					Options(delegate(Form dialog)
					{
						Get<TextBox>(dialog, "textBoxFtpSite").Text = "127.0.0.1:" + port + "/";
						Get<TextBox>(dialog, "textBoxUserId").Text = "faq";
						Get<TextBox>(dialog, "textBoxPassword").Text = password;
					});
					string caption = null;
					OnDialog(delegate(Form box) { caption = box.Text; box.Close(); });
					Click("toolStripMenuItemCompileAndUploadFtp");
					// The wrong password must bring a box captioned WebException, and the right
					// one a box with an empty caption.
					Assert.AreEqual(password == "secret" ? "" : "WebException", caption, password);
				}
				// The upload is stored as Faq.html, named after the project.
				StringAssert.Contains("q3 answer", File.ReadAllText(Path.Combine(served, "Faq.html")));

				// An export cancelled at the stylesheet dialog uploads nothing.
				File.Delete(Path.Combine(served, "Faq.html"));
				// A stylesheet path that doesn't exist is what brings up the stylesheet dialog.
				Get<ProjectProperty>(form, "projectProperty").XslFileName = Path.Combine(folder, "missing.xsl");
				Answer(DialogResult.Cancel);
				Click("toolStripMenuItemCompileAndUploadFtp");
				Assert.IsFalse(File.Exists(Path.Combine(served, "Faq.html")));
			}
			finally
			{
				// Runs in finally, so the server is stopped even after a failed assertion.
				server.Kill();
			}
		}

		[Test]
		public void AboutShowsNameAndVersion()
		{
			Start();
			string about = null;
			OnDialog(delegate(Form dialog) { about = Get<Label>(dialog, "labelProduct").Text; dialog.Close(); });
			Click("toolStripButtonHelp");
			StringAssert.Contains("FAQ Builder", about);
			// The version is compared with the version of the assembly holding FormAbout.
			StringAssert.Contains("Version " + typeof(FormAbout).Assembly.GetName().Version, about);
		}

		[Test]
		public void CloseAsksToSaveModifiedProject()
		{
			TwoCategories();
			// Cancel on the save prompt stops the close.
			Answer(DialogResult.Cancel);
			form.Close();
			Assert.IsFalse(form.IsDisposed, "Cancel keeps the window");

			// A data file that can't be written: the save fails, and the window and project stay.
			string data = Path.Combine(folder, "Faq.data.xml");
			File.Delete(data);
			// A directory in the data file's place makes writing fail with
			// UnauthorizedAccessException, the caption the error box must show.
			Directory.CreateDirectory(data);
			string caption = null;
			Answer(DialogResult.Yes);
			OnDialog(delegate(Form box) { caption = box.Text; box.Close(); });
			form.Close();
			Assert.AreEqual("UnauthorizedAccessException", caption);
			Assert.IsFalse(form.IsDisposed, "a failed save keeps the window");
			// New Project also asks to save; the failed save is reported again, and the old tree
			// stays, still marked changed.
			Answer(DialogResult.Yes);
			OnDialog(delegate(Form box) { box.Close(); });
			Click("newProjectToolStripMenuItem");
			Assert.AreEqual(new string[] { "Alpha", "Beta" }, Titles(Tree.Nodes[0]));
			Assert.IsTrue(Get<ProjectProperty>(form, "projectProperty").Changed);
			Directory.Delete(data);

			// With the directory gone, Yes saves the project and the window closes and is
			// disposed; the restarted window reopens the same project.
			Answer(DialogResult.Yes);
			form.Close();
			Assert.IsTrue(form.IsDisposed);
			Start();
			Assert.AreEqual(new string[] { "Alpha", "Beta" }, Titles(Tree.Nodes[0]));
		}
	}
}
