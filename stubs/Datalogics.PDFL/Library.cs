// Stand-in for the Datalogics PDF Library (Datalogics.PDFL): the library session, flags and PDF/A conversion types.
using System;

namespace Datalogics.PDFL
{
	/// <summary>The library session. PDFsharp needs no start or end, so it only keeps the temp folder.</summary>
	public class Library : IDisposable
	{
		public string DefaultTempPath { get; set; }

		public void Terminate()
		{
		}

		public void Dispose()
		{
		}
	}

	[Flags]
	public enum SaveFlags
	{
		Full = 1,
		/// <summary>Asked for, but PDFsharp writes no linearized files: the file is saved in full.</summary>
		Linearized = 2
	}

	public enum PageInsertFlags
	{
		All
	}

	public enum PermissionRequestOperation
	{
		Unsecure
	}

	public enum PDFAConvertType
	{
		RGB1b
	}

	public class PDFAConvertParams
	{
		public bool AbortIfXFAIsPresent { get; set; }
	}

	public class PDFAConvertResult
	{
		public Document PDFADocument { get; internal set; }
		public SaveFlags PDFASaveFlags { get; internal set; }
	}

	public class PageImageParams : IDisposable
	{
		public double HorizontalResolution { get; set; }
		public double VerticalResolution { get; set; }
		/// <summary>DeviceGray renders gray pixels; anything else renders colour.</summary>
		public ColorSpace ImageColorSpace { get; set; }

		public void Dispose()
		{
		}
	}

	public class ColorSpace
	{
		public static readonly ColorSpace DeviceGray = new ColorSpace("DeviceGray");

		internal ColorSpace(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	public class Rect
	{
		internal Rect(double left, double bottom, double right, double top)
		{
			Left = left; Bottom = bottom; Right = right; Top = top;
		}

		public double Left { get; private set; }
		public double Bottom { get; private set; }
		public double Right { get; private set; }
		public double Top { get; private set; }
		public double Width { get { return Right - Left; } }
		public double Height { get { return Top - Bottom; } }
	}

	/// <summary>The placement [A B C D H V] of an element on the page, in points.</summary>
	public class Matrix
	{
		internal Matrix(double[] m)
		{
			A = m[0]; B = m[1]; C = m[2]; D = m[3]; H = m[4]; V = m[5];
		}

		public double A { get; private set; }
		public double B { get; private set; }
		public double C { get; private set; }
		public double D { get; private set; }
		public double H { get; private set; }
		public double V { get; private set; }
	}
}
