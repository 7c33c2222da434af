using FaqBuilder.Properties;

namespace FaqBuilder.Data
{
	/// <summary>
	/// One question of the FAQ: its title, answer and code.
	/// Setting any of them marks the project as changed.
	/// </summary>
	public class Question
	{
		private ProjectProperty projectProperty;
		private string title = string.Empty;
		private string answer = string.Empty;
		private string code = string.Empty;

		public Question(ProjectProperty projectProperty)
		{
			this.projectProperty = projectProperty;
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
				projectProperty.Changed = true;
			}
		}

		public string Answer
		{
			get
			{
				return answer;
			}
			set
			{
				answer = value;
				projectProperty.Changed = true;
			}
		}

		public string Code
		{
			get
			{
				return code;
			}
			set
			{
				code = value;
				projectProperty.Changed = true;
			}
		}

		public Question Clone()
		{
			Question question = new Question(projectProperty);
			question.title = title;
			question.answer = answer;
			question.code = code;
			return question;
		}
	}
}
