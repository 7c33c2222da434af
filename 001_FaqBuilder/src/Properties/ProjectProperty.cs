using System.IO;

namespace FaqBuilder.Properties
{
	/// <summary>
	/// プロジェクトのプロパティクラス: the settings of one FAQ project, kept in its project file
	/// (*.project.xml) through XmlProperty.
	/// </summary>
	public class ProjectProperty
	{
		private XmlProperty.XmlProperty property = new XmlProperty.XmlProperty();
		private bool changed = false;
		private string projectPropertyFilePath = "";

		/// <summary>
		/// プロジェクト名
		/// </summary>
		public string ProjectName
		{
			get { return property.GetString("project", "name", ""); }
			set { property.SetString("project", "name", value); }
		}

		/// <summary>
		/// HTML に変換する XSL ファイル
		/// </summary>
		public string XslFileName
		{
			get { return property.GetString("project", "xslFileName", ""); }
			set { property.SetString("project", "xslFileName", value); }
		}

		/// <summary>
		/// データファイル (the project file's folder holds it unless the name has a folder)
		/// </summary>
		public string DataFileName
		{
			get { return property.GetString("project", "dataFileName", ""); }
			set { property.SetString("project", "dataFileName", value); }
		}

		/// <summary>
		/// 出力する HTML ファイル
		/// </summary>
		public string OutputFileName
		{
			get { return property.GetString("project", "outputFileName", ""); }
			set { property.SetString("project", "outputFileName", value); }
		}

		/// <summary>
		/// 出力する HTML ファイルのエンコーディング
		/// </summary>
		public string OutputEncoding
		{
			get { return property.GetString("project", "outputEncoding", ""); }
			set { property.SetString("project", "outputEncoding", value); }
		}

		/// <summary>
		/// 最終更新日
		/// </summary>
		public string LastUpdate
		{
			get { return property.GetString("project", "lastUpdate", ""); }
			set { property.SetString("project", "lastUpdate", value); }
		}

		/// <summary>
		/// プロジェクトが変更されたかどうか
		/// </summary>
		public bool Changed
		{
			get { return changed; }
			set { changed = value; }
		}

		/// <summary>
		/// プロジェクトファイルのパス
		/// </summary>
		public string ProjectPropertyFilePath
		{
			get { return projectPropertyFilePath; }
			set { projectPropertyFilePath = value; }
		}

		/// <summary>
		/// データファイルのパス
		/// </summary>
		public string ProjectDataFilePath
		{
			get { return Path.Combine(Path.GetDirectoryName(ProjectPropertyFilePath), DataFileName); }
		}

		/// <summary>
		/// プロジェクトファイルに書き込む
		/// </summary>
		public void Write(string fileName)
		{
			property.Write(fileName);
		}

		/// <summary>
		/// プロジェクトファイルから読み込む
		/// </summary>
		public void Read(string fileName)
		{
			property.Read(fileName);
			ProjectPropertyFilePath = fileName;
		}
	}
}
