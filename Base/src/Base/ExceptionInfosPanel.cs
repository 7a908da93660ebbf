/*
 * Lays out a scrolling table of the exceptions recorded by ExceptionHandler: a title and a header
 * row, then one row per recorded exception with a row number, high-level message, internal
 * message, stack trace and date. Column widths come from the length fields. Each text cell except
 * the date goes through AdaptString, which wraps it to its column and raises the row's height so
 * the next row starts below the tallest cell. The table is built from the constructor and placed
 * in resultListControl.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace Base
{
    public class ExceptionInfosPanel : Controls.ScrollingPanelControl
    {
        private Controls.Control resultListControl;

        private SpriteFont titleFont;
        private SpriteFont headerFont;
        private SpriteFont detailFont;
        private float m_fontScale;

        /// <summary>
        /// Column widths in pixels. AdaptString turns each into a character count at 7 pixels per
        /// character, so 250 allows 35 characters per line.
        /// </summary>
        private int m_lineNumberLength = 35;
        private int m_highLevelMessageLength = 250;
        private int m_internalMessageLength = 300;
        private int m_stackTraceLength = 550;
        private int m_dateTimeLength = 100;
        
        private ContentManager m_content;
        
        public ExceptionInfosPanel(GraphicsDevice a_graphicsDevice, ContentManager content, SpriteFont a_font, float a_fontScale)
            : base(a_graphicsDevice)
        {
            titleFont = a_font;
            headerFont = a_font;
            detailFont = a_font;
            m_fontScale = a_fontScale;
            m_content = content;
                                  
            // The same font serves title, headers and details. The table is built here, so it
            // shows the exceptions recorded before construction.
            BuildExceptionsTexts();
        }
        
    	// Constructs the infos panel 
        private void BuildExceptionsTexts()
        {
        	// Title
            string exceptionsTitle = "Current session thrown exceptions";
            AddChild(new Controls.TextControl(exceptionsTitle, headerFont, Color.White, new Vector2(350, 10), m_fontScale));
            AddChild(CreateHeaderControl());
			
            Controls.PanelControl exceptionsControl = new Controls.PanelControl();
            
            List<ExceptionDesc> exceptionDescsCopy = ExceptionHandler.CopyExceptionDescs();
            // Rows start at y = 75, below the header row at y = 50.
            int xpos, ypos = 75;
            int linenumber = 0;
            foreach(ExceptionDesc exceptionDesc in exceptionDescsCopy)
            {
                linenumber++;
                
                // Adapt descriptions by adding new lines and find highest descriptions, to arrange next exception description
                int textheight;
				
				xpos = 10;
                // Each row starts one text line (20 pixels) high. AdaptString only ever raises
                // this value, so after the four wrapped cells it holds the tallest cell's height.
                textheight = 20;
                Controls.PanelControl individualExceptionControl = new Controls.PanelControl();
                individualExceptionControl.AddChild(new Controls.TextControl() {
                    		Text=AdaptString(linenumber.ToString(), m_lineNumberLength, ref textheight), 
		                    Font=detailFont,
							Color=Color.White,
							Position=new Vector2(xpos, ypos), 
							FontScale=m_fontScale});
                xpos += m_lineNumberLength;
                
                individualExceptionControl.AddChild(new Controls.TextControl() {
                    		Text=AdaptString(exceptionDesc.HighLevelMessage, m_highLevelMessageLength, ref textheight), 
		                    Font=detailFont,
							Color=Color.YellowGreen,
							Position=new Vector2(xpos, ypos),
							FontScale=m_fontScale});
                xpos += m_highLevelMessageLength;
                
                individualExceptionControl.AddChild(new Controls.TextControl() {
                    		Text=AdaptString(exceptionDesc.InternalMessage, m_internalMessageLength, ref textheight), 
		                    Font=detailFont,
							Color=Color.White,
							Position=new Vector2(xpos, ypos),
							FontScale=m_fontScale});
                xpos += m_internalMessageLength;
                
                individualExceptionControl.AddChild(new Controls.TextControl() {
                    		Text=AdaptString(exceptionDesc.StackTrace, m_stackTraceLength, ref textheight), 
		                    Font=detailFont,
							Color=Color.YellowGreen,
							Position=new Vector2(xpos, ypos),
							FontScale=m_fontScale});
                xpos += m_stackTraceLength;
                
                individualExceptionControl.AddChild(new Controls.TextControl() {
                    		Text=exceptionDesc.MyDateTime.ToString(), 
		                    Font=detailFont,
							Color=Color.White,
							Position=new Vector2(xpos, ypos),
							FontScale=m_fontScale});

                exceptionsControl.AddChild(individualExceptionControl);
                // A 30-pixel gap separates rows; a row whose tallest cell wraps to 3 lines
                // advances ypos by 60 + 30 = 90.
                ypos += (textheight + 30);
            }

            // Removes a previously built table before attaching the new one, so a rebuild would
            // not stack two tables.
            if (resultListControl != null)
            {
                RemoveChild(resultListControl);
            }

            resultListControl = exceptionsControl;
            AddChild(resultListControl);
        }
        
        protected string AdaptString(string a_str, int a_allowedPixels, ref int a_lineHeightPixels)
        {
        	// Adapts a string putting break lines and modifies height
        	
        	string result = a_str.Replace('à', 'a');
        	
			// Example: 250 pixels give 35 characters per line. An 80-character string needs 80 /
			// 35 + 1 = 3 lines, and the loop inserts breaks at 80 - 10 = 70 and then at 35.
			int nbCaracterPerLine = a_allowedPixels / 7;
        	
        	int strLengthCaracter = a_str.Length;

        	int nbLines = (strLengthCaracter /  nbCaracterPerLine) + 1; 
        	
        	int iLine;
        	for (iLine = 0; iLine < nbLines - 1; iLine++)
        	{
        		// Breaks go in from the end toward the start, so each insertion leaves the earlier
        		// offsets unchanged. The offsets come from a_str, which matches result in length
        		// because the Replace swaps one character for one.
        		result = result.Insert(strLengthCaracter - (strLengthCaracter%nbCaracterPerLine) - iLine*nbCaracterPerLine, "\n");
        	}
        	
        	int heightPixels = nbLines*(20); // One line is 20 pixels high

        	// Keeps the larger of this cell's height and the height already set by earlier cells
        	// of the row.
        	a_lineHeightPixels = heightPixels > a_lineHeightPixels ? heightPixels : a_lineHeightPixels;
        	
        	return result;
        }

        protected Controls.Control CreateHeaderControl()
        {
            Controls.PanelControl headerControl = new Controls.PanelControl();
            // Header labels start at x = 55 and skip the row-number column, then advance by the
            // same widths as the row cells.
            int xpos = 50+5, ypos = 50;

            headerControl.AddChild(new Controls.TextControl("High level message", headerFont, Color.YellowGreen, 
            	                       new Vector2(xpos, ypos), m_fontScale));
            xpos += m_highLevelMessageLength;

            headerControl.AddChild(new Controls.TextControl("Internal message", headerFont, Color.White, 
            	                       new Vector2(xpos, ypos), m_fontScale));
            xpos += m_internalMessageLength;

            headerControl.AddChild(new Controls.TextControl("Stack trace", headerFont, Color.YellowGreen, 
            	                       new Vector2(xpos, ypos), m_fontScale));
            xpos += m_stackTraceLength;
            
            headerControl.AddChild(new Controls.TextControl("Date", headerFont, Color.White, 
            	                       new Vector2(xpos, ypos), m_fontScale));
            return headerControl;
        }
    }
}
