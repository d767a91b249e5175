using System;
using System.Collections;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;
using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Coco
{
	/// <summary>
	/// Parses a C# file into the runs of statements that always run together, the braces that make
	/// embedded statements blocks, and the file's classes and methods.
	/// </summary>
	public class Parser
	{
		/// <summary>
		/// A class, a method or a run of statements, by offsets in the file's own text; End is
		/// its last character.
		/// </summary>
		private class Span
		{
			public string Name;
			public int Start;
			public int End;
			public int BodyStart;
			public int Statements;
			public Span Owner;
			public BlockGroup Group;

			public Span(string name, int start, int end, Span owner)
			{
				Name = name;
				Start = start;
				End = end;
				Owner = owner;
			}
		}

		private class SpanSorter : IComparer
		{
			public int Compare(object x, object y)
			{
				return ((Span)x).Start - ((Span)y).Start;
			}
		}

		/// <summary>
		/// Orders the braces by offset, a closing brace before an opening one at the same place.
		/// </summary>
		private class InsertSorter : IComparer
		{
			public int Compare(object x, object y)
			{
				int[] i1 = (int[])x;
				int[] i2 = (int[])y;
				return i1[0] != i2[0] ? i1[0] - i2[0] : i1[1] - i2[1];
			}
		}

		private string text;
		private SourceText source;
		private int[] insertAt;
		private int[] lineBreaksBefore; // per line, the "\r\n" breaks before it
		private ArrayList inserts = new ArrayList(); // int[] { offset, 0 for "}" or 1 for "{" }
		private ArrayList classes = new ArrayList();
		private ArrayList methods = new ArrayList();
		private ArrayList runs = new ArrayList();

		public static CounterCollection Parse(string fileName)
		{
			Errors.count = 0;
			Parser parser = new Parser();
			parser.text = FileUtility.LoadTextFile(fileName);
			SyntaxTree tree = CSharpSyntaxTree.ParseText(parser.text);
			foreach (Diagnostic d in tree.GetDiagnostics())
			{
				if (d.Severity == DiagnosticSeverity.Error)
				{
					LinePosition p = d.Location.GetLineSpan().StartLinePosition;
					Errors.Error(p.Line + 1, p.Character + 1, d.GetMessage());
				}
			}
			parser.source = tree.GetText();
			parser.lineBreaksBefore = new int[parser.source.Lines.Count];
			for (int i = 1; i < parser.lineBreaksBefore.Length; i++)
			{
				TextLine line = parser.source.Lines[i - 1];
				parser.lineBreaksBefore[i] = parser.lineBreaksBefore[i - 1] + (line.EndIncludingLineBreak - line.End == 2 ? 1 : 0);
			}
			parser.members(((CompilationUnitSyntax)tree.GetRoot()).Members, null);
			return parser.build(fileName);
		}

		private void members(IEnumerable list, Span owner)
		{
			foreach (MemberDeclarationSyntax member in list)
			{
				if (member is BaseNamespaceDeclarationSyntax)
				{
					members(((BaseNamespaceDeclarationSyntax)member).Members, null);
				}
				else if (member is ClassDeclarationSyntax || member is StructDeclarationSyntax)
				{
					TypeDeclarationSyntax type = (TypeDeclarationSyntax)member;
					string name = (owner == null ? "" : owner.Name + ".") + type.Identifier.Text;
					Span cls = new Span(name, type.SpanStart, type.Span.End - 1, null);
					cls.BodyStart = type.OpenBraceToken.Span.End;
					classes.Add(cls);
					members(type.Members, cls);
				}
				else if (member is BaseMethodDeclarationSyntax && owner != null)
				{
					BaseMethodDeclarationSyntax m = (BaseMethodDeclarationSyntax)member;
					body(m.Body, methodName(m) + m.ParameterList.ToString(), m, owner);
				}
				else if (member is BasePropertyDeclarationSyntax && owner != null
					&& ((BasePropertyDeclarationSyntax)member).AccessorList != null)
				{
					BasePropertyDeclarationSyntax p = (BasePropertyDeclarationSyntax)member;
					string name = p is IndexerDeclarationSyntax ? "this"
						: p is PropertyDeclarationSyntax ? ((PropertyDeclarationSyntax)p).Identifier.Text
						: ((EventDeclarationSyntax)p).Identifier.Text;
					foreach (AccessorDeclarationSyntax accessor in p.AccessorList.Accessors)
					{
						body(accessor.Body, name + "." + accessor.Keyword.Text, accessor, owner);
					}
				}
			}
		}

		private static string methodName(BaseMethodDeclarationSyntax m)
		{
			if (m is MethodDeclarationSyntax)
				return ((MethodDeclarationSyntax)m).Identifier.Text;
			if (m is ConstructorDeclarationSyntax)
				return ((ConstructorDeclarationSyntax)m).Identifier.Text;
			if (m is DestructorDeclarationSyntax)
				return "~" + ((DestructorDeclarationSyntax)m).Identifier.Text;
			if (m is OperatorDeclarationSyntax)
				return "operator " + ((OperatorDeclarationSyntax)m).OperatorToken.Text;
			return "operator " + ((ConversionOperatorDeclarationSyntax)m).Type.ToString();
		}

		private void body(BlockSyntax block, string name, SyntaxNode declaration, Span cls)
		{
			if (block == null)
				return;
			Span method = new Span(name, declaration.SpanStart, declaration.Span.End - 1, cls);
			methods.Add(method);
			statements(block, method);
		}

		private void statements(BlockSyntax block, Span method)
		{
			run(list(block.Statements), block.OpenBraceToken.Span.End, method);
		}

		private static ArrayList list(IEnumerable nodes)
		{
			ArrayList list = new ArrayList();
			foreach (object node in nodes)
				list.Add(node);
			return list;
		}

		/// <summary>
		/// Splits statements into runs: a run ends with a statement that holds a block, since the
		/// statements after it may run another number of times. No statements give an empty run
		/// at emptyAt.
		/// </summary>
		private void run(ArrayList statementList, int emptyAt, Span method)
		{
			if (statementList.Count == 0)
			{
				runs.Add(new Span(null, emptyAt, emptyAt, method));
				return;
			}
			Span current = null;
			foreach (StatementSyntax s in statementList)
			{
				if (current == null)
				{
					current = new Span(null, s.SpanStart, 0, method);
					runs.Add(current);
				}
				current.Statements++;
				current.End = s.Span.End - 1;
				int nested = holdsBlock(s, method);
				if (nested >= 0)
				{
					// the run ends before the first block the statement holds, which has a run of its own
					current.End = nested - 1;
					while (current.End > current.Start && Char.IsWhiteSpace(text[current.End]))
						current.End--;
					current = null;
				}
			}
		}

		/// <summary>
		/// Splits the blocks a statement holds into their own runs, and returns where the first
		/// of them starts, or -1 if it holds none.
		/// </summary>
		private int holdsBlock(StatementSyntax s, Span method)
		{
			BlockSyntax block = null;
			if (s is BlockSyntax)
				block = (BlockSyntax)s;
			else if (s is CheckedStatementSyntax)
				block = ((CheckedStatementSyntax)s).Block;
			else if (s is UnsafeStatementSyntax)
				block = ((UnsafeStatementSyntax)s).Block;
			else if (s is LocalFunctionStatementSyntax)
				block = ((LocalFunctionStatementSyntax)s).Body;
			if (block != null)
			{
				statements(block, method);
				return block.SpanStart;
			}
			StatementSyntax first = embeddedStatement(s);
			if (first != null)
			{
				embedded(first, method);
				if (s is IfStatementSyntax && ((IfStatementSyntax)s).Else != null)
					embedded(((IfStatementSyntax)s).Else.Statement, method);
				return first.SpanStart;
			}
			if (s is LabeledStatementSyntax)
				return holdsBlock(((LabeledStatementSyntax)s).Statement, method);
			if (s is SwitchStatementSyntax)
			{
				SwitchStatementSyntax sw = (SwitchStatementSyntax)s;
				foreach (SwitchSectionSyntax section in sw.Sections)
					run(list(section.Statements), section.Span.End, method);
				return sw.OpenBraceToken.Span.End;
			}
			if (s is TryStatementSyntax)
			{
				TryStatementSyntax t = (TryStatementSyntax)s;
				statements(t.Block, method);
				foreach (CatchClauseSyntax c in t.Catches)
					statements(c.Block, method);
				if (t.Finally != null)
					statements(t.Finally.Block, method);
				return t.Block.SpanStart;
			}
			return -1;
		}

		/// <summary>
		/// The statement an if, loop, using, lock or fixed statement embeds, or null.
		/// </summary>
		private static StatementSyntax embeddedStatement(StatementSyntax s)
		{
			if (s is IfStatementSyntax)
				return ((IfStatementSyntax)s).Statement;
			if (s is WhileStatementSyntax)
				return ((WhileStatementSyntax)s).Statement;
			if (s is DoStatementSyntax)
				return ((DoStatementSyntax)s).Statement;
			if (s is ForStatementSyntax)
				return ((ForStatementSyntax)s).Statement;
			if (s is CommonForEachStatementSyntax)
				return ((CommonForEachStatementSyntax)s).Statement;
			if (s is UsingStatementSyntax)
				return ((UsingStatementSyntax)s).Statement;
			if (s is LockStatementSyntax)
				return ((LockStatementSyntax)s).Statement;
			if (s is FixedStatementSyntax)
				return ((FixedStatementSyntax)s).Statement;
			return null;
		}

		/// <summary>
		/// An embedded statement without braces gets them, so that its counter can go inside.
		/// </summary>
		private void embedded(StatementSyntax s, Span method)
		{
			if (s is BlockSyntax)
			{
				statements((BlockSyntax)s, method);
				return;
			}
			inserts.Add(new int[] { s.SpanStart, 1 });
			inserts.Add(new int[] { s.Span.End, 0 });
			ArrayList single = new ArrayList();
			single.Add(s);
			run(single, s.SpanStart, method);
		}

		private CounterCollection build(string fileName)
		{
			CounterCollection cc = new CounterCollection(fileName);
			inserts.Sort(new InsertSorter());
			insertAt = new int[inserts.Count];
			for (int k = 0; k < inserts.Count; k++)
			{
				int[] insert = (int[])inserts[k];
				insertAt[k] = insert[0];
				// after the k braces before it, the brace goes after the character at offset + k - 1
				cc.Braces.Add(new BracePosition(insert[0] + k - 1, insert[1] == 1 ? "{" : "}"));
			}
			foreach (Span c in classes)
			{
				c.Group = new ClassCounter(c.Name, position(c.Start), position(c.End), position(c.BodyStart));
				cc.ClassCounters.Add(c.Group);
			}
			foreach (Span m in methods)
			{
				m.Group = new MethodCounter(m.Name, position(m.Start), position(m.End));
				cc.MethodCounters.Add(m.Group);
				((ClassCounter)m.Owner.Group).Methods.Add(m.Group);
			}
			runs.Sort(new SpanSorter());
			foreach (Span r in runs)
			{
				StatementBlock block = new StatementBlock(position(r.Start), position(r.End), r.Statements);
				cc.blocks.Add(block);
				r.Owner.Group.Blocks.Add(block);
				r.Owner.Owner.Group.Blocks.Add(block);
			}
			return cc;
		}

		/// <summary>
		/// Abs counts the braces inserted up to the offset; Abs2 counts a line break "\r\n" as one
		/// character, as the source view does.
		/// </summary>
		private Position position(int offset)
		{
			int abs = offset;
			for (int k = 0; k < insertAt.Length && insertAt[k] <= offset; k++)
				abs++;
			LinePosition p = source.Lines.GetLinePosition(Math.Min(offset, text.Length));
			return new Position(abs, offset - lineBreaksBefore[p.Line], p.Line + 1, p.Character + 1);
		}
	}
}
