/*
 * Holds one category title, which starts empty and is also returned as the object's string form.
 */
namespace FaqBuilder.Data
{
	/// <summary>
	/// Category の概要の説明です。
	/// </summary>
	public class Category
	{
		private string title = string.Empty;


		public Category()
		{
		}


		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
			}
		}
		public override string ToString()
		{
			return Title;
		}
	}
}
