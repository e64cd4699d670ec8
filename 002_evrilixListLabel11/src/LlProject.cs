namespace evrilix.ListLabel11
{
	using System;

	[FlagsAttribute]
	public enum LlProject
	{
		/// <summary>
		/// Card is 3, equal to Label | List, so HasFlag(Label) is true for Card as well; read the
		/// kind as value &amp; 0x0f, the mask of List | Card | Label | Address | Table.
		/// </summary>
		Label					= 1,
		List					= 2,
		Card					= 3,
		Address					= 4,
		Table					= 8,
		FileAlsoNew				= 0x8000,
		NoNameInTitle			= 0x0800,
	}

	public enum LlProjectParameterFlag
	{
		/// <summary>
		/// Public, Formula, Global and User are zero, so HasFlag on any of them is always true.
		/// </summary>
		Public			= 0x0000,
		Private			= 0x40000000,
		Formula			= 0x0000,
		Value			= 0x20000000,
		Global			= 0x0000,
		Local			= 0x10000000,
		User			= 0x0000,
		Fax             = 0x0001,
		Mail			= 0x0002,
	}
}
