/*
 * Holds the application's settings (window geometry, tree and code editor sizes, tab indent,
 * startup project, default project location and FTP details) in one XmlProperty store keyed by
 * section and name, and saves it as property.xml in the startup directory. Each getter passes a
 * default value with its lookup, and each setter only changes the in-memory store. Read loads
 * saved values and Write saves changes. Both show errors in an ExceptionBox instead of throwing
 * them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WsLib.Forms;
using XmlProperty;

namespace FaqBuilder.Properties
{
	/// <summary>
	/// プロパティクラス
	/// </summary>
	public class Property
	{
		/// <summary>
		/// Single store shared by every accessor below; each one addresses it with a section name
		/// such as "window", "codeEditor", "main" or "ftp" plus a key.
		/// </summary>
		private XmlProperty.XmlProperty property = new XmlProperty.XmlProperty();
		/// <summary>
		/// Static and built once from the executable's directory, so every instance reads and
		/// writes the same file.
		/// </summary>
		private static readonly string propertyFile = Application.StartupPath + @"\property.xml";

		/// <summary>
		/// 画面の上位置を示すプロパティ
		/// </summary>
		public int Top
		{
			get { return property.GetInt("window", "top", 20); }
			set { property.SetInt("window", "top", value); }
		}

		/// <summary>
		/// 画面の左位置を示すプロパティ
		/// </summary>
		public int Left
		{
			get { return property.GetInt("window", "left", 20); }
			set { property.SetInt("window", "left", value); }
		}

		/// <summary>
		/// 画面の幅を示すプロパティ
		/// </summary>
		public int Width
		{
			get { return property.GetInt("window", "width", 740); }
			set { property.SetInt("window", "width", value); }
		}

		/// <summary>
		/// 画面の高さを示すプロパティ
		/// </summary>
		public int Height
		{
			get { return property.GetInt("window", "height", 420); }
			set { property.SetInt("window", "height", value); }
		}

		/// <summary>
		/// ツリーの幅を示すプロパティ
		/// </summary>
		public int TreeWidth
		{
			get { return property.GetInt("window", "treeWidth", 180); }
			set { property.SetInt("window", "treeWidth", value); }
		}

		/// <summary>
		/// コードエディタの高さを示すプロパティ
		/// </summary>
		public int CodeEditorHeight
		{
			// The key is spelled "codeEditerHeight" in both getter and setter, so the two stay
			// matched with existing files; changing only one would lose the stored height.
			get { return property.GetInt("window", "codeEditerHeight", 180); }
			set { property.SetInt("window", "codeEditerHeight", value); }
		}

		/// <summary>
		/// コードエディタのタブのインデントの量を示すプロパティ
		/// </summary>
		public int TabIndent
		{
			// Stored under the "codeEditor" section, unlike the editor height, which sits under
			// "window".
			get { return property.GetInt("codeEditor", "tabIndent", 4); }
			set { property.SetInt("codeEditor", "tabIndent", value); }
		}

		/// <summary>
		/// スタートアップで開くプロジェクトファイルのパスを示すプロパティ
		/// </summary>
		public string StartProjectFileName
		{
			get { return property.GetString("main", "startProjectFileName", ""); }
			set { property.SetString("main", "startProjectFileName", value); }
		}

		/// <summary>
		/// デフォルトのプロジェクトの場所を示すプロパティ
		/// </summary>
		public string DefaultProjectLocation
		{
			get
			{
				// The fallback path is built on each get from the user's Personal folder, so a
				// Documents folder gives Documents\FAQ Builder\Project.
				return property.GetString("main", "defaultProjectLocation",
					Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\FAQ Builder\Project");
			}
			set { property.SetString("main", "defaultProjectLocation", value); }
		}

		/// <summary>
		/// FTPのサイトLocationを示すプロパティ
		/// </summary>
		public string FtpSite
		{
			get { return property.GetString("ftp", "site", ""); }
			set { property.SetString("ftp", "site", value); }
		}

		/// <summary>
		/// FTPのユーザーIDを示すプロパティ
		/// </summary>
		public string UserID
		{
			get { return property.GetString("ftp", "userid", ""); }
			set { property.SetString("ftp", "userid", value); }
		}

		/// <summary>
		/// FTPのパスワードを示すプロパティ
		/// </summary>
		public string Password
		{
			get { return property.GetString("ftp", "password", ""); }
			set { property.SetString("ftp", "password", value); }
		}

		/// <summary>
		/// プロパティ情報をファイルに書き込む
		/// </summary>
		public void Write()
		{
			try
			{
				// Any failure, such as an unwritable startup directory, is shown to the user and
				// swallowed, so callers get no signal that saving failed.
				property.Write(propertyFile);
			}
			catch (Exception ex)
			{
				ExceptionBox.Show(ex);
			}
		}

		/// <summary>
		/// プロパティ情報をファイルから読み込む
		/// </summary>
		public void Read()
		{
			try
			{
				// A missing file is not an error: the read is skipped and the store keeps what it
				// already holds, so a first run falls back to the getters' defaults.
				if (File.Exists(propertyFile))
				{
					property.Read(propertyFile);
				}
			}
			catch (Exception ex)
			{
				ExceptionBox.Show(ex);
			}
		}
	}
}
