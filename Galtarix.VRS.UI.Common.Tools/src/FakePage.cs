/*
 * Implements IPageEx as a holder for a page number and an output file name given at construction.
 * SheetNumber, CreationDateTime and Properties are never assigned here, so they keep their
 * defaults.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Base;

namespace Galtarix.VRS.UI.Common.Tools
{
	public class FakePage : IPageEx
	{
		public FakePage(int number, string outputFileName)
		{
			Number = number;
			OutputFileName = outputFileName;
		}

		public int Number { get; private set; }

		public int SheetNumber { get; private set; }

		public string OutputFileName { get; private set; }

		public DateTime CreationDateTime { get; private set; }

		public IDictionary<string, string> Properties { get; private set; }
	}
}
