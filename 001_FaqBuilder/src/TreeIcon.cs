namespace FaqBuilder
{
	/// <summary>
	/// Indices of the tree's icons in imageListIcon.
	/// </summary>
	public enum TreeIcon
	{
		folderBlue = 4,
		question = 5
	}
}
