/*
 * Read-only rich text box showing a source file, with execution counters painted onto its code
 * blocks. UpdateColorRanges resets all text to the neutral font. When color ranges are on and the
 * file needs no parsing, it paints each visible block with the font of the range its counter falls
 * into. When the manager's SelectBlocks is set, hovering over a block shows a hand cursor and a
 * tooltip with its counts. A click marks the block with Configuration.BlockFont and restores the
 * previously marked block's coloring. Equality and hashing go by the source file.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using at.quaralio.cyveto.ProfIt.Components;

namespace at.quaralio.cyveto.ProfIt.Controls
{
  public class AdvancedTextBox : ExtendedRichTextBox
  {
	private SourceFile sourceFile;
	private IBlock lastMarkedBlock;
	private CSharpDocumentManager manager;
	private IBlock lastClickedBlock;
    /// <summary>
    /// Shared by all instances: black Courier New 10 on white, the coloring for text outside any
    /// range.
    /// </summary>
    private static ColoredFont neutralFont = new ColoredFont(new Font("Courier New", 10), Color.Black, Color.White);
    private ToolTip tooltip = new ToolTip();

	private class CounterSorter : IComparer 
	{
		/// <summary>
		/// Orders blocks by ascending counter, which the single pass over the ranges in
		/// UpdateColorRanges needs.
		/// </summary>
		public int Compare(object o1, object o2)
		{
			return ((IBlock)o1).Counter - ((IBlock)o2).Counter;
		}
	}

    public AdvancedTextBox(SourceFile sourceFile, CSharpDocumentManager manager)
		: base()
    {
		DetectUrls = false;

		this.sourceFile = sourceFile;
		this.manager = manager;

		InitializeComponent();

		// The text must be loaded before UpdateColorRanges, since coloring selects by character
		// positions.
		Text = FileUtility.LoadTextFile(sourceFile.FileName);

        // The delays before showing are 0 so the tooltip follows the mouse from block to block
        // at once; a shown tooltip needs a time to stay that is greater than 0.
        tooltip.AutomaticDelay = 0;
        tooltip.AutoPopDelay = 5000;
        tooltip.InitialDelay = 0;
        tooltip.ReshowDelay = 0;

        
        
        UpdateColorRanges();
    }

	public void UpdateColorRanges()
	{
        // Remembers the first visible character so the caret can go back there after the
        // whole-text selection below.
        int startPos = GetCharIndexFromPosition(new Point(0, 0));
                
        BeginUpdate();
        this.SuspendLayout();
        Select(0, Text.Length);
        SelectionFont = neutralFont.Font;
        SelectionBackColor = neutralFont.BackgroundColor;
        SelectionColor = neutralFont.FontColor;
		
        if ((Configuration.ColorRangesActive) && (sourceFile.IsParsingNecessary == false))
        {
			RangeCollection rangeCollection = Configuration.ColorRanges;
			ArrayList blocksSorted = sourceFile.Counters.VisibleBlocks;
			blocksSorted.Sort(new AdvancedTextBox.CounterSorter());

			Range range;

			//get first range
			int i = 0;
			// A null range means the ranges are used up; the loop checks for it before each use.
			range = rangeCollection[i];
			
			// Blocks and ranges are walked together in one pass. With ranges 0-9, 10-99 and
			// 500-1000 and counters 5, 50, 200, 700: 5 takes the first range, and 50 advances to
			// 10-99. 200 advances to 500-1000 but lies below it, so it stays neutral. 700 takes
			// the last range.
			foreach (IBlock block in blocksSorted)
			{
				if (range == null)
					break;
				//check range
				if (range.From > block.Counter)
					continue;

				while (range != null && range.To < block.Counter)
					range = rangeCollection[++i];
				if (range == null)
					break;
				// a counter between two ranges keeps the neutral font
				if (range.From > block.Counter)
					continue;
                Select(block, range.Font);
            }            
        }

        // Collapses the selection back at the remembered position, so painting leaves no text
        // selected.
        Select(startPos, 0);
        this.ResumeLayout();
        EndUpdate();
        
        
		// Redraws the whole client area so the new colors appear.
		this.Invalidate(new Rectangle(0, 0, Width, Height));
        Select(startPos, 0);
		this.Invalidate(new Rectangle(0, 0, Width, Height));
	}

    protected override void Dispose(bool disposing)
    {      
        if (disposing)
            tooltip.Dispose();
        base.Dispose (disposing);
    }

	#region Properties

	public string FileName
	{
		get { return sourceFile.FileName; }
	}
	
	public SourceFile Source
	{
		get { return sourceFile; }
	}
	#endregion

	public override bool Equals(object obj)
	{
		// Two boxes over equal source files are equal, and GetHashCode uses the same source so
		// hashing agrees.
		if (!(obj is AdvancedTextBox))
			return false;
		else
			return Source.Equals(((AdvancedTextBox)obj).Source);
	}

	public override int GetHashCode()
	{
		return Source.GetHashCode();
	}

	public int CurrentLine
	{
		// GetLineFromCharIndex is zero-based; adding 1 gives a 1-based line.
		get { return GetLineFromCharIndex(SelectionStart) + 1; }
	}

	public int CurrentPosition
	{
		get
		{
			// Steps back from the caret while the characters stay on the same line, giving a
			// 1-based column. If the line starts at index 10 and the caret is at 13, indices 12,
			// 11 and 10 match and 9 doesn't, so i ends at 4.
			int i = 1;
			for (int line = CurrentLine - 1;
				((SelectionStart - i) >= 0) && (GetLineFromCharIndex(SelectionStart -i) == line);
				i++);
			return i;
		}
	}

    #region private methods
	
	private void Select(IBlock block)
	{
        BeginUpdate();
        //if another space is selected unselect the last one
		if (lastMarkedBlock != null)
		{
			Range range = Configuration.ColorRanges.GetRange(lastMarkedBlock.Counter);
			//if there is a range active and the counter is not marked, then use the colors of the range
			if (Configuration.ColorRangesActive && range != null)
			{
				Select(lastMarkedBlock, range.Font);
			}
			else
				Select(lastMarkedBlock, neutralFont);
				
		}
		//if the block is valid...
        if (block != null)
        {
            Select(block, Configuration.BlockFont);
            // Collapses the selection to the block start so the caret sits at the block without
            // covering the new coloring.
            Select(block.Start.Abs2, 0);
            lastMarkedBlock = block;
        }
        EndUpdate();
        Invalidate();
	}

	private void Select(IBlock block, ColoredFont font)
	{
		// Start and end are inclusive character positions, so the length is end minus start plus
		// 1; start 10 and end 14 select 5 characters.
		Select(block.Start.Abs2, block.End.Abs2 - block.Start.Abs2 + 1);
		SelectionFont = font.Font;
		SelectionBackColor = font.BackgroundColor;
		SelectionColor = font.FontColor;
	}

	public void Select(Position pos)
	{
		// Does nothing when no block lies at the position.
		IBlock block = Source.GetBlock(pos);
		if (block != null)
		{
			Select(block);
		}
	}

    #endregion ========== END of private methods =============

	private void InitializeComponent()
	{
		this.SuspendLayout();
		this.BorderStyle = BorderStyle.None;
		this.Dock = DockStyle.Fill;
		this.Name = "textBox";
		this.ScrollBars = RichTextBoxScrollBars.ForcedHorizontal | RichTextBoxScrollBars.Vertical;
		this.TabIndex = 1;
		this.WordWrap = false;
		this.Font = new Font("Courier New", 10);
		this.ReadOnly = true;
		this.ResumeLayout(false);
	}

  
	protected override void OnMouseUp(MouseEventArgs e) 
	{
		if (this.manager.SelectBlocks)
		{
			// After the click, SelectionStart holds the clicked character, which is looked up
			// through a Position built from that index alone.
			int pos = base.SelectionStart;
			IBlock block = Source.GetBlock(new Position(pos, 0, 0));
			if (block != null)
			{
				lastClickedBlock = block;
				Select(block);
			}
		}
		
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{

		if (this.manager.SelectBlocks)
		{
			// Uses the character under the pointer, not the caret, so hovering works without
			// clicking.
			int pos = GetCharIndexFromPosition(new Point(e.X, e.Y));
			IBlock block = Source.GetBlock(new Position(pos, 0, 0));
			if (block != null)
			{
				this.Cursor = Cursors.Hand;
				// Only the wording differs, singular for exactly one statement.
				if (block.Statements == 1)
					tooltip.SetToolTip(this, 
						"executed " + FormatString.GetString(block.Counter) +" "+
						"times\n" +
                        block.Statements +
						" statement included");
				else
					tooltip.SetToolTip(this, 
						"executed " + FormatString.GetString(block.Counter) +" "+
						"times\n" +
                        block.Statements +
						" statements included");

				tooltip.Active = true;
			}
			else
			{
				this.Cursor = Cursors.Default;
				// Off a block, the tooltip is switched off so stale counts don't show.
				tooltip.Active = false;
			}
		}

	}
  }
}
