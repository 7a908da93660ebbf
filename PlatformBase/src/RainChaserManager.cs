using System;
using System.Collections.Generic;

namespace PlatformBase
{
	/// <summary>
	/// Builds every line of rain chasers with exactly m_nbGaps gaps, then chooses each next line
	/// among those compatible with the current one.
	/// </summary>
	public class RainChaserManager
	{
		/// <summary>
		/// Number of rains in a given line.
		/// </summary>
		int m_nbRainChasers;

		/// <summary>
		/// Number of gaps, I.E number of empty horizontal spaces in a given line.
		/// </summary>
		int m_nbGaps;

		/// <summary>
		/// Array of all possible lines (after m_nbGaps has been set).
		/// </summary>
		bool[][] m_lineArray;

		/// <summary>
		/// Array of arrays of matching line.
		/// </summary>
		List<int> [] m_matchingLines;

		int m_currentLineIndex;

		static Random ms_random = new Random ();

		public RainChaserManager ( int a_nbRainChasers, int a_nbGaps )
		{
			m_nbRainChasers = a_nbRainChasers;
			m_nbGaps = a_nbGaps;

			m_currentLineIndex = 0;

			// True means the rain item is visible; a gap is false.
			bool [] template = new bool [m_nbRainChasers];

			for ( int i = 0; i < m_nbRainChasers; i++ )
			{
				template [i] = true;
			}

			List<bool[]> lineList = new List<bool[]> ();

			int startIndex = 0;
			int totalGaps = a_nbGaps;
			// For 4 chasers and 1 gap this yields 4 lines; in general it gives C(n, gaps).
			FillLineList ( ref lineList, ref template, startIndex, totalGaps );

			m_lineArray = new bool [lineList.Count][];

			for ( int i = 0; i < lineList.Count; i++ )
			{
				m_lineArray [i] = new bool [m_nbRainChasers];

				for ( int j = 0; j < m_nbRainChasers; j++ )
				{
					m_lineArray [i] [j] = lineList [i] [j];
				}
			}

			FillMatchingLines ();
		}

		/// <summary>
		/// Index 0 picks a new line for the whole row, so the chaser at index 0 must loop first in
		/// each pass.
		/// </summary>
		public void OnLoop ( int a_rainChaserIndex, ref ChaserInfo a_chaserInfo )
		{
			if ( a_rainChaserIndex == 0 )
			{
				int matchingLineIndex = ms_random.Next (m_matchingLines [m_currentLineIndex].Count);
				m_currentLineIndex = m_matchingLines [m_currentLineIndex] [matchingLineIndex];
			}

			a_chaserInfo.Visible = m_lineArray [m_currentLineIndex] [a_rainChaserIndex];
		}

		/// <summary>
		/// Recursive enumeration: each slot from a_startIndex either becomes a gap or stays filled;
		/// a branch that runs out of slots before placing all gaps adds nothing.
		/// </summary>
		private void FillLineList ( ref List< bool[] > a_lineList, ref bool[] a_template, int a_startIndex, int a_leftGaps )
		{
			if ( a_leftGaps == 0 )
			{
				a_lineList.Add ( a_template );
				return;
			}

			if ( a_startIndex >= m_nbRainChasers )
			{
				return;
			}

			// Copies before changing, because the other branch still needs the unchanged template.
			bool[] tempTemplate = new bool [ m_nbRainChasers ];

			// copy
			for ( int i = 0; i < m_nbRainChasers; i++ )
			{
				tempTemplate [ i ] = a_template [ i ];
			}

			tempTemplate [a_startIndex] = false;

			// look at true next time
			FillLineList ( ref a_lineList, ref tempTemplate, a_startIndex + 1, a_leftGaps - 1 );

			// look at false next time
			FillLineList ( ref a_lineList, ref a_template, a_startIndex + 1, a_leftGaps );
		}

		private void FillMatchingLines ()
		{
			m_matchingLines = new List<int> [ m_lineArray.Length ];

			for ( int i = 0; i < m_matchingLines.Length; i++ )
			{
				m_matchingLines [i] = new List<int> ();
				bool [] firstLine = m_lineArray [i];

				for ( int j = 0; j < m_matchingLines.Length; j++ )
				{
					bool [] secondLine = m_lineArray [j];

					// can I have the secondLine as the line just after the firstLine in the game
					if ( AreMatching ( firstLine, secondLine ) )
					{
						m_matchingLines[i].Add ( j );
					}
				}
			}
		}

		/// <summary>
		/// A line cannot follow another if a gap in the first line is covered by three rain items
		/// in the second (the cell and both neighbours, edges counting as covered).
		/// </summary>
		private bool AreMatching ( bool [] firstLine, bool [] secondLine )
		{
			for ( int i = 0; i < m_nbRainChasers; i++ )
			{
				if ( firstLine [i] == false )
				{
					if ( i == 0 || secondLine [i-1] == true )
					{
						if ( secondLine [i] == true )
						{
							if ( i == m_nbRainChasers - 1 || secondLine [ i + 1 ] == true )
							{
								return false;
							}
						}
					}
				}
			}

			return true;
		}
	}
}
