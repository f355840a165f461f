/*
 * Exception for XML parse errors that keeps the line and column and appends them to the message as
 * "msg. At (line,column)".
 */
using System;

namespace Mono.Xml
{
	internal class SmallXmlParserException : SystemException
	{
		private int line;
		private int column;

		public SmallXmlParserException(string msg, int line, int column)
			: base(String.Format("{0}. At ({1},{2})", msg, line, column))
		{
			this.line = line;
			this.column = column;
		}

		public int Line
		{
			get { return line; }
		}

		public int Column
		{
			get { return column; }
		}
	}
}
