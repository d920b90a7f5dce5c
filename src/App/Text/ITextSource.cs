/*
 * Declares an internal contract that implementers must fill in for every member.
 */
namespace App.Text
{
	interface ITextSource
	{
		[System.Runtime.CompilerServices.SpecialName]
		string Title();
		[System.Runtime.CompilerServices.SpecialName]
		string Subtitle();
		string Summary();
		/// <summary>
		/// An omitted suffix becomes an empty string.
		/// </summary>
		string Format(string text, string format, string suffix = "");
	}
}
