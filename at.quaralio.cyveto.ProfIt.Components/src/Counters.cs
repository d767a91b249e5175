using System;
using System.Collections;

namespace at.quaralio.cyveto.ProfIt.Components
{
	/// <summary>
	/// A place in a source file. Abs is the offset in the text the code generator builds (after
	/// the braces are inserted), Abs2 the offset in the text as the source view shows it.
	/// </summary>
	[Serializable]
	public class Position
	{
		private int abs;
		private int abs2;
		private int line;
		private int col;

		/// <summary>
		/// A position at one offset in both texts, such as a place clicked in the source view.
		/// </summary>
		public Position(int abs, int line, int col) : this(abs, abs, line, col)
		{
		}

		public Position(int abs, int abs2, int line, int col)
		{
			this.abs = abs;
			this.abs2 = abs2;
			this.line = line;
			this.col = col;
		}

		public int Abs
		{
			get { return abs; }
		}

		public int Abs2
		{
			get { return abs2; }
		}

		public int Line
		{
			get { return line; }
		}

		public int Col
		{
			get { return col; }
		}

		public static bool operator <(Position p1, Position p2)
		{
			return p1.abs < p2.abs;
		}

		public static bool operator >(Position p1, Position p2)
		{
			return p1.abs > p2.abs;
		}

		public static Position operator +(Position p, int offset)
		{
			return new Position(p.abs + offset, p.abs2 + offset, p.line, p.col + offset);
		}
	}

	/// <summary>
	/// A brace the code generator inserts after the character at Position, so that an embedded
	/// statement becomes a block that can hold a counter.
	/// </summary>
	[Serializable]
	public class BracePosition
	{
		private int position;
		private string value;

		public BracePosition(int position, string value)
		{
			this.position = position;
			this.value = value;
		}

		public int Position
		{
			get { return position; }
		}

		public string Value
		{
			get { return value; }
		}
	}

	public interface IBlock
	{
		Position Start { get; set; }
		Position End { get; set; }
		/// <summary>How often the block ran.</summary>
		int Counter { get; }
		int Statements { get; }
		/// <summary>Statements run: Counter times Statements.</summary>
		int Executions { get; }
	}

	/// <summary>
	/// A run of statements that always run together; the code generator gives it one counter.
	/// </summary>
	[Serializable]
	public class StatementBlock : IBlock
	{
		private Position start;
		private Position end;
		private int statements;
		private int counter;

		public StatementBlock(Position start, Position end, int statements)
		{
			this.start = start;
			this.end = end;
			this.statements = statements;
		}

		public Position Start
		{
			get { return start; }
			set { start = value; }
		}

		public Position End
		{
			get { return end; }
			set { end = value; }
		}

		public int Counter
		{
			get { return counter; }
		}

		public void SetCounter(int counter)
		{
			this.counter = counter;
		}

		public int Statements
		{
			get { return statements; }
		}

		public int Executions
		{
			get { return counter * statements; }
		}
	}

	/// <summary>
	/// The figures of a method or a class, summed over its StatementBlocks.
	/// </summary>
	[Serializable]
	public abstract class BlockGroup : IBlock
	{
		private string name;
		private Position start;
		private Position end;
		private ArrayList blocks = new ArrayList();

		public BlockGroup(string name, Position start, Position end)
		{
			this.name = name;
			this.start = start;
			this.end = end;
		}

		public string Name
		{
			get { return name; }
		}

		public Position Start
		{
			get { return start; }
			set { start = value; }
		}

		public Position End
		{
			get { return end; }
			set { end = value; }
		}

		public ArrayList Blocks
		{
			get { return blocks; }
		}

		public abstract int Counter { get; }

		public int Statements
		{
			get
			{
				int statements = 0;
				foreach (IBlock block in blocks)
					statements += block.Statements;
				return statements;
			}
		}

		public int Executions
		{
			get
			{
				int executions = 0;
				foreach (IBlock block in blocks)
					executions += block.Executions;
				return executions;
			}
		}

		/// <summary>
		/// Share of the statements that ran at least once, in percent.
		/// </summary>
		public double Coverage
		{
			get
			{
				int executed = 0;
				foreach (IBlock block in blocks)
					if (block.Counter > 0)
						executed += block.Statements;
				return Statements == 0 ? 0 : 100.0 * executed / Statements;
			}
		}
	}

	/// <summary>
	/// A method, constructor, accessor or operator: its Counter is how often it was entered.
	/// </summary>
	[Serializable]
	public class MethodCounter : BlockGroup
	{
		public MethodCounter(string name, Position start, Position end) : base(name, start, end)
		{
		}

		public override int Counter
		{
			get { return Blocks.Count == 0 ? 0 : ((IBlock)Blocks[0]).Counter; }
		}
	}

	/// <summary>
	/// A class or struct: its Counter is how often its methods were entered. BodyStart is just
	/// after its "{", where the code generator puts the counter field.
	/// </summary>
	[Serializable]
	public class ClassCounter : BlockGroup
	{
		private Position bodyStart;
		private ArrayList methods = new ArrayList();

		public ClassCounter(string name, Position start, Position end, Position bodyStart) : base(name, start, end)
		{
			this.bodyStart = bodyStart;
		}

		public Position BodyStart
		{
			get { return bodyStart; }
		}

		public ArrayList Methods
		{
			get { return methods; }
		}

		public override int Counter
		{
			get
			{
				int counter = 0;
				foreach (MethodCounter method in methods)
					counter += method.Counter;
				return counter;
			}
		}
	}

	/// <summary>
	/// What parsing one file gives: its blocks in text order, the braces to insert, its classes
	/// and methods.
	/// </summary>
	[Serializable]
	public class CounterCollection
	{
		public ArrayList blocks = new ArrayList();
		private ArrayList braces = new ArrayList();
		private ArrayList classCounters = new ArrayList();
		private ArrayList methodCounters = new ArrayList();
		private string fileName;
		private DateTime lastParseTime;

		public CounterCollection(string fileName)
		{
			this.fileName = fileName;
		}

		public string FileName
		{
			get { return fileName; }
		}

		public ArrayList Braces
		{
			get { return braces; }
		}

		public ArrayList ClassCounters
		{
			get { return classCounters; }
		}

		public ArrayList MethodCounters
		{
			get { return methodCounters; }
		}

		/// <summary>
		/// A new list of the blocks shown, which the caller may sort.
		/// </summary>
		public ArrayList VisibleBlocks
		{
			get { return new ArrayList(blocks); }
		}

		public DateTime LastParseTime
		{
			get { return lastParseTime; }
			set { lastParseTime = value; }
		}

		/// <summary>
		/// Drops the blocks without statements, from the file and from its methods and classes.
		/// </summary>
		public void RemoveEmptyBlocks()
		{
			ArrayList groups = new ArrayList(classCounters);
			groups.AddRange(methodCounters);
			foreach (IBlock block in new ArrayList(blocks))
			{
				if (block.Statements == 0)
				{
					blocks.Remove(block);
					foreach (BlockGroup group in groups)
						group.Blocks.Remove(block);
				}
			}
		}

		/// <summary>
		/// The innermost block, else method, else class whose text holds the offset pos.Abs2.
		/// </summary>
		public IBlock GetBlock(Position pos)
		{
			foreach (ArrayList list in new ArrayList[] { blocks, methodCounters, classCounters })
			{
				IBlock found = null;
				foreach (IBlock block in list)
				{
					if (block.Start.Abs2 <= pos.Abs2 && pos.Abs2 <= block.End.Abs2
						&& (found == null || found.Start.Abs2 < block.Start.Abs2))
						found = block;
				}
				if (found != null)
					return found;
			}
			return null;
		}

		public void ResetCounters()
		{
			foreach (StatementBlock block in blocks)
				block.SetCounter(0);
		}
	}
}
