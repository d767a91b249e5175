using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using at.quaralio.cyveto.ProfIt.Runtime;

namespace at.quaralio.cyveto.ProfIt.Components
{
	public class SystemInfo
	{
		/// <summary>
		/// Folder of the program; at.quaralio.cyveto.ProfIt.Runtime.dll lies there.
		/// </summary>
		public static string ExeDirectory = "";

		/// <summary>
		/// Set by the argument cpsf=true: each instrumented source is also written as "file2".
		/// </summary>
		public static bool CreateProfiledSourceFiles = false;
	}

	public class FileUtility
	{
		public static string LoadTextFile(string fileName)
		{
			StreamReader reader = new StreamReader(fileName, Encoding.Default, true);
			try
			{
				return reader.ReadToEnd();
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// The name of a file without its folder.
		/// </summary>
		public static string ToShortFileName(string fileName)
		{
			return fileName.Substring(lastSeparator(fileName) + 1);
		}

		/// <summary>
		/// The folder of a file, without a separator at its end.
		/// </summary>
		public static string GetPath(string fileName)
		{
			int i = lastSeparator(fileName);
			return i < 0 ? "" : fileName.Substring(0, i);
		}

		/// <summary>
		/// Gives a path the separators of this system, with no separator doubled.
		/// </summary>
		public static string FormatPath(string path)
		{
			string separator = Path.DirectorySeparatorChar.ToString();
			path = path.Replace("\\", separator).Replace("/", separator);
			while (path.IndexOf(separator + separator, 1) > 0)
			{
				path = path.Replace(separator + separator, separator);
			}
			return path;
		}

		/// <summary>
		/// "&amp;N: path" for a recent-solutions menu entry; a path longer than maxLength keeps
		/// its first headLength characters, then "..." and its end.
		/// </summary>
		public static string ConvertPathToMenuItem(string path, int number, int maxLength, int headLength)
		{
			if (path.Length > maxLength)
			{
				path = path.Substring(0, headLength) + "..." + path.Substring(path.Length - (maxLength - headLength - 3));
			}
			return "&" + number + ": " + path;
		}

		private static int lastSeparator(string fileName)
		{
			return Math.Max(fileName.LastIndexOf('\\'), fileName.LastIndexOf('/'));
		}
	}

	/// <summary>
	/// Figures as the lists show them, and read back for sorting.
	/// </summary>
	public class FormatString
	{
		public static string GetString(int value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public static string GetString(double value)
		{
			return value.ToString("0.0", CultureInfo.InvariantCulture) + " %";
		}

		public static int GetInt(string text)
		{
			return text.Length == 0 ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
		}

		public static double GetDouble(string text)
		{
			return double.Parse(text.Replace("%", "").Trim(), CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Lets a stored solution or counter file make only the types of the solution model and of
	/// the counters, and the ArrayLists that hold them; a file that names any other type is not
	/// read.
	/// </summary>
	public class ModelBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = null;
			string name = new AssemblyName(assemblyName).Name;
			if (name == typeof(Solution).Assembly.GetName().Name)
				type = typeof(Solution).Assembly.GetType(typeName);
			else if (name == typeof(CounterArray).Assembly.GetName().Name)
				type = typeof(CounterArray).Assembly.GetType(typeName);
			else if (typeName == typeof(ArrayList).FullName)
				type = typeof(ArrayList);
			if (type == null)
				throw new SerializationException("The type " + typeName + " is not part of a solution.");
			return type;
		}
	}
}
