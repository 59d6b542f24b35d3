/*
 * Byte codes for the actions in an LALR parse table, with Ambiguous as an extra code beside shift,
 * goto, reduce and accept.
 */
namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	internal enum ActionType : byte
	{
		Error = 0x00 ,
		Shift = 0x01 ,
		GoTo = 0x02 ,
		Reduce = 0x03 ,
		Accept = 0x04 ,
		Ambiguous = 0x05
	}
}
