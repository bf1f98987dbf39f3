/*
 * Holds window settings, each kept in a private field and changed only through the base class's
 * SetProperty, plus a plain record of three strings for an SVG file.
 */
using ControlLibrary;

namespace SvgConvert
{
	public class WindowData : ViewModelBase
	{
		/// <summary>
		/// The null! initializers only silence nullable warnings, so both strings stay null until
		/// first assigned.
		/// </summary>
		private string _url = null!;
		private string _folder = null!;
		private bool _innSize;
		private bool _outSize;
		private bool _aspect;
		/// <summary>
		/// Width and Height read and write these two fields.
		/// </summary>
		private int _cx;
		private int _cy;
		private int _quality;

		public string URL
		{
			get => this._url;
			set => SetProperty(ref this._url, value);
		}

		public string Folder
		{
			get => this._folder;
			set => SetProperty(ref this._folder, value);
		}

		public bool innSize
		{
			get => this._innSize;
			set => SetProperty(ref this._innSize, value);
		}

		public bool outSize
		{
			get => this._outSize;
			set => SetProperty(ref this._outSize, value);
		}

		public bool Aspect
		{
			get => this._aspect;
			set => SetProperty(ref this._aspect, value);
		}

		public int Width
		{
			get => this._cx;
			set => SetProperty(ref this._cx, value);
		}

		public int Height
		{
			get => this._cy;
			set => SetProperty(ref this._cy, value);
		}

		public int Quality
		{
			get => this._quality;
			set => SetProperty(ref this._quality, value);
		}
	}

	public class SvgFiledata
	{
		public string Code { get; set; } = null!;
		public string File { get; set; } = null!;
		public string Size { get; set; } = null!;

		/// <summary>
		/// Expression-bodied with no backing field, so every read returns 3.
		/// </summary>
		public static int gridType => 3;
	}
}
