/*
 * Keeps every setting in one serializable Settings object held in a static field, starting from
 * its defaults. Load swaps in the object read from the config file, and each setter, AddSolution
 * and SetColumnVisible change that live object and then write the whole of it back through save.
 * ColoredFont keeps a font as name, size and style plus ARGB colours and rebuilds the Font when
 * first used, and RangeCollection keeps its Ranges ordered by From so that GetRange finds the
 * colours for a block's counter.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace at.quaralio.cyveto.ProfIt
{
	/// <summary>
	/// The settings of the program, kept in a file under the user's application-data folder.
	/// Each change is written at once.
	/// </summary>
	public class Configuration
	{
		[Serializable]
		private class Settings
		{
			public ColoredFont BlockFont = new ColoredFont(new Font("Courier New", 10, FontStyle.Bold), Color.Blue, Color.LightBlue);
			public RangeCollection ColorRanges = new RangeCollection();
			public bool ColorRangesActive = true;
			public ImportCounters ImportCountersStrategy = ImportCounters.AskMe;
			public ResetCounters ResetCountersStrategy = ResetCounters.AskMe;
			public ArrayList LastSolutions = new ArrayList();
			public Hashtable HiddenColumns = new Hashtable();

			public Settings()
			{
				Font font = new Font("Courier New", 10);
				// By default a counter of 0 is drawn red, 1 to 9 orange and 10 or more green, so a
				// block run 5 times falls in the middle range.
				ColorRanges.AddRange(new Range(0, 0, new ColoredFont(font, Color.Red, Color.MistyRose)));
				ColorRanges.AddRange(new Range(1, 9, new ColoredFont(font, Color.DarkOrange, Color.LightYellow)));
				ColorRanges.AddRange(new Range(10, int.MaxValue, new ColoredFont(font, Color.Green, Color.Honeydew)));
			}
		}

		private const int maximumLastSolutions = 4;
		private static Settings settings = new Settings();

		public static string FileName
		{
			get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ProfIt\\ProfIt.config"; }
		}

		/// <summary>
		/// Reads the stored settings; without a readable file the defaults stay.
		/// </summary>
		public static void Load()
		{
			if (!File.Exists(FileName))
				return;
			FileStream stream = File.OpenRead(FileName);
			try
			{
				// The settings are replaced only when the whole file deserializes; on an exception
				// the message goes to the console and the settings held before stay.
				settings = (Settings)new BinaryFormatter().Deserialize(stream);
			}
			catch (Exception e)
			{
				Console.WriteLine("Could not read the settings in " + FileName + ": " + e.Message);
			}
			finally
			{
				stream.Close();
			}
		}

		private static void save()
		{
			// File.Create fails when its folder is missing, so the folder is made first; GetPath
			// gives FileName without its last part.
			Directory.CreateDirectory(at.quaralio.cyveto.ProfIt.Components.FileUtility.GetPath(FileName));
			FileStream stream = File.Create(FileName);
			try
			{
				new BinaryFormatter().Serialize(stream, settings);
			}
			finally
			{
				stream.Close();
			}
		}

		public static ColoredFont BlockFont
		{
			get { return settings.BlockFont; }
			set { settings.BlockFont = value; save(); }
		}

		public static RangeCollection ColorRanges
		{
			get { return settings.ColorRanges; }
			set { settings.ColorRanges = value; save(); }
		}

		public static bool ColorRangesActive
		{
			get { return settings.ColorRangesActive; }
			set { settings.ColorRangesActive = value; save(); }
		}

		public static ImportCounters ImportCountersStrategy
		{
			get { return settings.ImportCountersStrategy; }
			set { settings.ImportCountersStrategy = value; save(); }
		}

		public static ResetCounters ResetCountersStrategy
		{
			get { return settings.ResetCountersStrategy; }
			set { settings.ResetCountersStrategy = value; save(); }
		}

		/// <summary>
		/// The solutions stored or opened last, the newest first.
		/// </summary>
		public static ArrayList LastSolutions
		{
			get { return settings.LastSolutions; }
		}

		public static void AddSolution(string path)
		{
			// Removing first moves a listed path to the front instead of listing it twice: with
			// [a,b,c,d], adding e gives [e,a,b,c,d] and the fifth entry is dropped, leaving
			// [e,a,b,c], while adding c gives [c,a,b,d].
			settings.LastSolutions.Remove(path);
			settings.LastSolutions.Insert(0, path);
			if (settings.LastSolutions.Count > maximumLastSolutions)
				settings.LastSolutions.RemoveAt(maximumLastSolutions);
			save();
		}

		public static bool IsColumnVisible(Tables table, int column)
		{
			// Only hidden columns are stored, under keys such as "Methods:2" made of the table
			// name and the column index, so a column without a key counts as visible.
			return !settings.HiddenColumns.ContainsKey(table + ":" + column);
		}

		public static void SetColumnVisible(Tables table, int column, bool visible)
		{
			if (visible)
				settings.HiddenColumns.Remove(table + ":" + column);
			else
				settings.HiddenColumns[table + ":" + column] = true;
			save();
		}
	}

	/// <summary>
	/// A font with its colours, as a block is drawn in the source view.
	/// </summary>
	[Serializable]
	public class ColoredFont
	{
		/// <summary>
		/// Colours are kept as ARGB ints and the Font itself is not serialized; only its name, size
		/// and style go to the file.
		/// </summary>
		private string fontName;
		private float fontSize;
		private FontStyle fontStyle;
		private int fontColor;
		private int backgroundColor;
		[NonSerialized]
		private Font font;

		public ColoredFont(Font font, Color fontColor, Color backgroundColor)
		{
			this.font = font;
			this.fontName = font.Name;
			this.fontSize = font.Size;
			this.fontStyle = font.Style;
			this.fontColor = fontColor.ToArgb();
			this.backgroundColor = backgroundColor.ToArgb();
		}

		public Font Font
		{
			get
			{
				// After deserialization font is null, so the Font is rebuilt once from the stored
				// name, size and style and then reused.
				if (font == null)
					font = new Font(fontName, fontSize, fontStyle);
				return font;
			}
		}

		public Color FontColor
		{
			get { return Color.FromArgb(fontColor); }
		}

		public Color BackgroundColor
		{
			get { return Color.FromArgb(backgroundColor); }
		}
	}

	/// <summary>
	/// The counters From to To, both included, drawn in Font.
	/// </summary>
	[Serializable]
	public class Range
	{
		private int from;
		private int to;
		private ColoredFont font;

		public Range(int from, int to, ColoredFont font)
		{
			this.from = from;
			this.to = to;
			this.font = font;
		}

		public int From
		{
			get { return from; }
		}

		public int To
		{
			get { return to; }
		}

		public ColoredFont Font
		{
			get { return font; }
		}

		public bool Overlaps(Range range)
		{
			// Both ends are included: 1–9 and 9–20 overlap, while 1–9 and 10–max do not.
			return from <= range.to && range.from <= to;
		}

		public override string ToString()
		{
			return from + " - " + (to == int.MaxValue ? "max" : to.ToString());
		}
	}

	/// <summary>
	/// Ranges ordered by From.
	/// </summary>
	[Serializable]
	public class RangeCollection : IEnumerable
	{
		private ArrayList ranges = new ArrayList();

		public void AddRange(Range range)
		{
			int i = 0;
			// Steps past every range whose From is not greater, so the new range goes after any
			// with an equal From and the list stays sorted by From.
			while (i < ranges.Count && ((Range)ranges[i]).From <= range.From)
				i++;
			ranges.Insert(i, range);
		}

		public int Count
		{
			get { return ranges.Count; }
		}

		/// <summary>
		/// The range at index, or null past the last one.
		/// </summary>
		public Range this[int index]
		{
			get { return index < ranges.Count ? (Range)ranges[index] : null; }
		}

		/// <summary>
		/// The range the counter falls in, or null.
		/// </summary>
		public Range GetRange(int counter)
		{
			// Returns the first range in From order that holds the counter; a counter that falls
			// between two ranges, or any counter when the list is empty, gives null.
			foreach (Range range in ranges)
			{
				if (range.From <= counter && counter <= range.To)
					return range;
			}
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return ranges.GetEnumerator();
		}
	}
}
