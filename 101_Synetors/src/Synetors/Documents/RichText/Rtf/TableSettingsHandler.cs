/*
 * Maps RTF table, row, cell and table-style control words to handler delegates, and supplies the
 * extension methods those handlers call on an ITableSettingsInterpreter. A reader looks a tag name
 * up in the dictionary filled by RegisterTagActions and invokes the delegate with its interpreter
 * and the tag. Each handler writes into the interpreter's current table, row or cell settings,
 * obtained through the Get...Allocated accessors. Border tags find or create a RichTextBorder for
 * one side and hand it to SetCurrentBorder, and trowd clears the current row and table state. Cell
 * margins share state with trgaph: a half-gap extent and a per-side bit mask record which sides
 * still carry the half-gap value, and both the value setters and the unit setters consult and
 * update that mask, so the order of tags matters.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;
using Synetors.Documents.RichText.Serialization;
using Svc = System.Windows;


namespace Synetors.Documents.RichText.Rtf
{


	// ***********************************************
	//		TableSettingsHandler
	// ***********************************************

	internal static class TableSettingsHandler
	{
		#region Proper methods

		#region RegisterTagActions<(Of <<'TInterpreter>>)>

		/// <summary>
		/// Writes one entry per control word through the indexer, so a key already present in m is
		/// replaced rather than rejected, and running this twice on one dictionary is harmless.
		/// Chained assignments such as m["tposx"] = m["tposnegx"] store the same delegate under
		/// several keys. The constraint requires a type that derives from InterpreterBase and also
		/// implements ITableSettingsInterpreter, which lets the lambdas call the extension methods
		/// below directly on i. Only handlers that need a number or a toggle read t; the rest
		/// ignore it.
		/// </summary>
		public static void RegisterTagActions<TInterpreter>( Dictionary<string, Action<TInterpreter, IRtfTag>> m ) where TInterpreter : InterpreterBase<TInterpreter>, ITableSettingsInterpreter, new()
		{
			// Table alignment
			m[ "trql" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().Alignment = TableAlignment.Left;				};
			m[ "trqr" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().Alignment = TableAlignment.Right;			};
			m[ "trqc" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().Alignment = TableAlignment.Center;		};

			// Other commands
			m[ "trautofit" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableAutoFit( RtfUtilities.GetTogglePropertyValue( t, false ) );		};

			// These commands will use the properties specified in the RTF
			m[ "trbrdrb" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableSettingsBorder( TableBorderSide.Bottom );					};
			// Each trbrdr* tag finds or creates the border for one table side and makes it
			// current. A repeated tag for the same side reuses the stored border instead of
			// replacing it.
			m[ "trbrdrh" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableSettingsBorder( TableBorderSide.InsideHorizontal );				};
			m[ "trbrdrl" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableSettingsBorder( TableBorderSide.Start );						};
			m[ "trbrdrr" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableSettingsBorder( TableBorderSide.End );						};
			m[ "trbrdrt" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableSettingsBorder( TableBorderSide.Top );						};
			m[ "trbrdrv" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableSettingsBorder( TableBorderSide.InsideVertical );				};

			#region Table Cell Commands

			// Cell vertical alignment
			m[ "clvertalb" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Bottom;		};
			m[ "clvertalc" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Center;		};
			m[ "clvertalt" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Top;			};


			// These commands will use the properties specified in the RTF			
			m[ "clbrdrb" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.Bottom );					};
			// The diagonal cell borders (cldgll, cldglu) take the same find-or-create path as the
			// four edges, only with the diagonal side values.
			m[ "cldgll" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.BottomLeftToTopRight );		};
			m[ "cldglu" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.BottomRightToTopLeft );		};
			m[ "clbrdrl" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.Start );					};
			// brdrnil only passes null to SetCurrentBorder; it does not touch the cell's Borders,
			// so borders already stored for any side stay in place.
			m[ "brdrnil" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetCurrentBorder( null );																};
			m[ "clbrdrr" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.End );						};
			m[ "clbrdrt" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.Top );						};

			// clFitText and clhidemark take no parameter: their presence alone sets the property
			// to true, and no handler here sets them back to false.
			m[ "clFitText" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().FitText = true;											};
			// Each text-flow tag overwrites FlowDirection on the current cell, so when several
			// appear for one cell the last one wins.
			m[ "cltxlrtb" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().FlowDirection = LineFlowDirection.LeftToRightOrTopToBottom;	};
			m[ "cltxlrtbv" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().FlowDirection = LineFlowDirection.LeftToRightOrTopToBottomVert;};
			m[ "cltxbtlr" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().FlowDirection = LineFlowDirection.BottomToTopOrRightToLeft;		};
			m[ "cltxtbrl" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().FlowDirection = LineFlowDirection.TopToBottomOrLeftToRight;		};
			m[ "cltxtbrlv" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().FlowDirection = LineFlowDirection.TopToBottomOrLeftToRightVert;};


			m[ "clhidemark" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().HideMark = true;													};
			// The width number (clwWidth) and its unit (clftsWidth) arrive as separate tags. Both
			// feed the same PreferredWidth extent through RtfUtilities, one updating the number
			// and the other the unit type.
			m[ "clwWidth" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellPreferredWidth( t.ValueAsNumber );																					};
			m[ "clftsWidth" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellPreferredWidthUnits( t.ValueAsNumber );																				};

			// Each cell padding side has a value tag (clpad*) and a unit tag (clpadf*). They
			// interact with the row half-gap mask; see SetTableCellSettingsMargin and
			// SetTableCellSettingsMarginUnits.
			m[ "clpadb" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellSettingsMargin( TableCellMarginSide.Bottom, t.ValueAsNumber );														};
			m[ "clpadfb" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellSettingsMarginUnits( TableCellMarginSide.Bottom, t.ValueAsNumber );														};

			m[ "clpadl" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellSettingsMargin( TableCellMarginSide.Start, t.ValueAsNumber );														};
			m[ "clpadfl" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellSettingsMarginUnits( TableCellMarginSide.Start, t.ValueAsNumber );														};

			m[ "clpadr" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellSettingsMargin( TableCellMarginSide.End, t.ValueAsNumber );															};
			m[ "clpadfr" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellSettingsMarginUnits( TableCellMarginSide.End, t.ValueAsNumber );														};

			m[ "clpadt" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellSettingsMargin( TableCellMarginSide.Top, t.ValueAsNumber );															};
			m[ "clpadft" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellSettingsMarginUnits( TableCellMarginSide.Top, t.ValueAsNumber );														};

			// Background Colors
			m[ "clcbpat" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingBackground( i.GetColorInfo(t.ValueAsNumber) );													};

			// Foreground Colors
			m[ "clbgbdiag" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.BackwardDiagonal );													};
			m[ "clbgcross" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.Cross );																	};

			m[ "clbgdkbdiag" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkBackwardDiagonal );										};
			m[ "clbgdkcross" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkCross );															};
			m[ "clbgdkdcross" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkDiagonalCross );													};
			m[ "clbgdkfdiag" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkForwardDiagonal );												};
			// "clbgdkhoriz" is still read, because files saved earlier by RtfSerializer use it.
			m[ "clbgdkhor" ] = m[ "clbgdkhoriz" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkHorizontal );														};
			m[ "clbgdkvert" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkVertical );															};

			m[ "clbgdcross" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DiagonalCross );														};

			m[ "clbgfdiag" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.ForwardDiagonal );														};
			m[ "clbghoriz" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.Horizontal );															};
			// clshdrawnil selects ShadingPattern.None through the same setter as the hatch
			// patterns, writing into the current cell's shading.
			m[ "clshdrawnil" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.None );																	};
			// clcfpat sets the pattern colour from the ColorInfo that GetColorInfo returns for the
			// tag's number. It is kept apart from the background colour set by clcbpat.
			m[ "clcfpat" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPatternColor( i.GetColorInfo(t.ValueAsNumber) );												};
			// clshdng converts the tag's percentage into a ShadingPattern via RtfUtilities, then
			// goes through the same SetTableCellShadingPattern call as the hatch tags.
			m[ "clshdng" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( RtfUtilities.GetShadingPercentPropertyValue(t) );											};
			m[ "clbgvert" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.Vertical );																};

			// Additional table properties
			m[ "trspdb" ] = m[ "trspdl" ] = m[ "trspdr" ] = m[ "trspdt" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellSpacing( t.ValueAsNumber );					};
			// All four side-specific spacing tags share one delegate and one CellSpacing value, so
			// the last spacing tag seen decides it. The four unit tags likewise share one handler;
			// see SetTableCellSpacingUnits.
			m[ "trspdfb" ] = m[ "trspdfl" ] = m[ "trspdfr" ] = m[ "trspdft" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellSpacingUnits( t.ValueAsNumber );					};

			// Merged cells
			m[ "clvmrg" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().VerticalMerge = TableCellVerticalMerge.Continue;					};
			// clvmgf marks the first cell of a vertical merge and clvmrg a cell that continues
			// one. Both write the current cell's VerticalMerge, so the later tag wins.
			m[ "clvmgf" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().VerticalMerge = TableCellVerticalMerge.Start;							};

			#endregion // Table Cell Commands

			#region Table-level commands

			// Table indent
			m[ "tblind" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableIndent( t.ValueAsNumber );					};
			// tblind gives the indent in twips and tblindtype gives its unit code.
			// SetTableIndentUnits can clear the indent or default it to zero, depending on that
			// code.
			m[ "tblindtype" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableIndentUnits( t.ValueAsNumber );			};
			
			// Positioning
			m[ "tdfrmtxtBottom" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().BottomFromText = new Extent( t.ValueAsNumber, ExtentUnitType.Twips);						};
			// Every floating-position tag goes through GetFloatingSettingsAllocated on the current
			// table settings. Distances such as tdfrmtxt*, tposx and tposy are stored as twips
			// taken directly from the tag's number.
			m[ "tposxc" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Center;				};
			m[ "tposxi" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Inside;				};
			m[ "tposxl" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Left;					};
			m[ "tposxo" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Outside;			};
			m[ "tposxr" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Right;				};
			m[ "tphcol" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAnchor = TextFrameAnchor.Column;							};
			m[ "tphmrg" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAnchor = TextFrameAnchor.Margin;								};
			m[ "tphpg" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAnchor = TextFrameAnchor.Page;							};
			m[ "tdfrmtxtLeft" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().LeftFromText = new Extent( t.ValueAsNumber, ExtentUnitType.Twips );				};
			// tabsnoovrlp stores the inverse of its toggle, so a toggle value of true turns
			// AllowOverlap off.
			m[ "tabsnoovrlp" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().AllowOverlap = ! RtfUtilities.GetTogglePropertyValue(t, false );					};
			m[ "tdfrmtxtRight" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().RightFromText = new Extent( t.ValueAsNumber, ExtentUnitType.Twips );				};
			// tposx and tposnegx share one handler that stores the number unchanged as X; tposy
			// and tposnegy do the same for Y.
			m[ "tposx" ] = m[ "tposnegx" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().X = new Extent( t.ValueAsNumber, ExtentUnitType.Twips );			};
			m[ "tposy" ] = m[ "tposnegy" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().Y = new Extent( t.ValueAsNumber, ExtentUnitType.Twips );			};
			m[ "tdfrmtxtTop" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().TopFromText = new Extent( t.ValueAsNumber, ExtentUnitType.Twips );					};
			// The tposy* alignments and the tpv* anchors below follow the same pattern as the
			// horizontal ones above, each overwriting one field of the floating settings.
			m[ "tposyb" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.Bottom;			};
			m[ "tposyc" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.Center;			};
			m[ "tposyil" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.InsideLine;				};
			m[ "tposyin" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.Inside;				};
			m[ "tposyout" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.Outside;			};
			m[ "tposyt" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.Top;					};
			m[ "tpvmrg" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAnchor = TextFrameAnchor.Margin;								};
			m[ "tpvpg" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAnchor = TextFrameAnchor.Page;							};
			m[ "tpvpara" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAnchor = TextFrameAnchor.Column;							};


			#endregion // Table-level commands

			#region Table Row Commands

			// ltrrow and rtlrow set the direction on the interpreter itself rather than on the row
			// settings. ResetTableRowSettings does not clear it, so it carries over past trowd.
			m[ "ltrrow" ] = delegate ( TInterpreter i, IRtfTag t ) { i.CurrentTableRowFlowDirection = Svc.FlowDirection.LeftToRight;};

			// The table's preferred width (trwWidth and trftsWidth) is held on the table settings.
			// The before and after widths below belong to the current row.
			m[ "trwWidth" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTablePreferredWidth(t.ValueAsNumber);			};
			m[ "trftsWidth" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTablePreferredWidthUnits(t.ValueAsNumber);	};

			m[ "rtlrow" ] = delegate ( TInterpreter i, IRtfTag t ) { i.CurrentTableRowFlowDirection = Svc.FlowDirection.RightToLeft;};

			m[ "trwWidthA" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableRowAfterWidth(t.ValueAsNumber);			};
			m[ "trftsWidthA" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableRowAfterWidthUnits(t.ValueAsNumber);	};

			m[ "trwWidthB" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableRowBeforeWidth(t.ValueAsNumber);			};
			m[ "trftsWidthB" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableRowBeforeWidthUnits(t.ValueAsNumber);	};

			// trowd begins a new row definition. ResetTableRowSettings drops the current border,
			// the half-gap state, and the current row and table settings.
			m[ "trowd" ] = delegate( TInterpreter i, IRtfTag t ) { i.ResetTableRowSettings();	};
			// trgaph sets every table-level cell margin to the half-gap and sets all bits of the
			// per-side half-gap mask; see SetTableRowHalfGapTwips.
			m[ "trgaph" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableRowHalfGapTwips( t.ValueAsNumber );	};
			// RtfUtilities.GetExtentAndRule splits trrh's number into an extent and an ExtentRule.
			m[ "trrh" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableRowHeight( t.ValueAsNumber );	};
			// trkeep sets AllowSplit to false, and no handler here sets it back.
			m[ "trkeep" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableRowSettingsAllocated().AllowSplit = false;	};
			
			// Representation of a row
			m[ "trpaddb" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableSettingsCellMargin( TableCellMarginSide.Bottom, t.ValueAsNumber );				};
			// trpadd* and trpaddf* are the table-level counterparts of clpad* and clpadf*. They
			// write the table's CellMargins but use the same half-gap mask as the cell-level
			// setters.
			m[ "trpaddfb" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableSettingsCellMarginUnits( TableCellMarginSide.Bottom, t.ValueAsNumber );		};

			m[ "trpaddl" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableSettingsCellMargin( TableCellMarginSide.Start, t.ValueAsNumber );				};
			m[ "trpaddfl" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableSettingsCellMarginUnits( TableCellMarginSide.Start, t.ValueAsNumber );		};

			m[ "trpaddr" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableSettingsCellMargin( TableCellMarginSide.End, t.ValueAsNumber );				};
			m[ "trpaddfr" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableSettingsCellMarginUnits( TableCellMarginSide.End, t.ValueAsNumber );			};

			m[ "trpaddt" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableSettingsCellMargin( TableCellMarginSide.Top, t.ValueAsNumber );				};
			m[ "trpaddft" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableSettingsCellMarginUnits( TableCellMarginSide.Top, t.ValueAsNumber );			};

			
			#endregion // Table Row Commands

			#region Table Style Commands

			// Table Style Cell Vertical Alignment
			m[ "tsvertalb" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Bottom;		};
			// The table-style tags reuse the current cell settings, so tsvertal* and clvertal*
			// write the same VerticalAlignment, and whichever comes later overwrites the other.
			m[ "tsvertalc" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Center;		};
			m[ "tsvertalt" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Top;			};

			// These commands will use the properties specified in the RTF			
			m[ "tsbrdrb" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.Bottom );						};
			// tsbrdrdgr and tsbrdrdgl select the diagonal sides. tsbrdrh and tsbrdrv select the
			// inside-horizontal and inside-vertical sides of the cell's border settings, not the
			// table's.
			m[ "tsbrdrdgr" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.BottomLeftToTopRight );	};
			m[ "tsbrdrdgl" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.BottomRightToTopLeft );	};
			m[ "tsbrdrh" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.InsideHorizontal );				};
			m[ "tsbrdrl" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.Start );						};
			m[ "tsbrdrr" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.End );							};
			m[ "tsbrdrt" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.Top );							};
			m[ "tsbrdrv" ] = delegate( TInterpreter i, IRtfTag t ) { i.InitializeCurrentTableCellSettingsBorder( TableCellBorderSide.InsideVertical );			};

			// Sets Wrap to false for the style's no-wrap tag.
			m[ "tsnowrap" ] = delegate( TInterpreter i, IRtfTag t ) { i.GetCurrentTableCellSettingsAllocated().Wrap = false;	};
			
			// Background Colors
			m[ "tscellcbpat" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingBackground( i.GetColorInfo(t.ValueAsNumber) );		};

			// Foreground Colors
			m[ "tsbgbdiag" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.BackwardDiagonal );													};
			m[ "tsbgcross" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.Cross );																	};

			m[ "tsbgdkbdiag" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkBackwardDiagonal );										};
			m[ "tsbgdkcross" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkCross );															};
			m[ "tsbgdkdcross" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkDiagonalCross );													};
			m[ "tsbgdkfdiag" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkForwardDiagonal );												};
			m[ "tsbgdkhor" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkHorizontal );															};
			m[ "tsbgdkvert" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DarkVertical );															};

			m[ "tsbgdcross" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.DiagonalCross );															};

			m[ "tsbgfdiag" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.ForwardDiagonal );														};
			m[ "tsbghoriz" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.Horizontal );															};
			// tscellcfpat and tscellpct mirror clcfpat and clshdng, writing into the same current
			// cell shading.
			m[ "tscellcfpat" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPatternColor( i.GetColorInfo(t.ValueAsNumber) );												};
			m[ "tscellpct" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( RtfUtilities.GetShadingPercentPropertyValue(t) );											};
			m[ "tsbgvert" ] = delegate( TInterpreter i, IRtfTag t ) { i.SetTableCellShadingPattern( ShadingPattern.Vertical );																};

			// Table Look Commands
			m[ "tbllkhdrcols" ] = delegate( TInterpreter i, IRtfTag t ) { 
				// The table-look tags OR one flag into AreaUsageFlags, so the flags accumulate,
				// and repeating a tag changes nothing further.
				TableSettings s = i.GetCurrentTableSettingsAllocated();
				s.AreaUsageFlags = s.AreaUsageFlags | TableAreaSettingsUsageFlags.FirstColumn;
			};
			m[ "tbllkhdrrows" ] = delegate( TInterpreter i, IRtfTag t ) { 
				TableSettings s = i.GetCurrentTableSettingsAllocated();
				s.AreaUsageFlags = s.AreaUsageFlags | TableAreaSettingsUsageFlags.FirstRow;
			};
			m[ "tbllklastcol" ] = delegate( TInterpreter i, IRtfTag t ) { 
				TableSettings s = i.GetCurrentTableSettingsAllocated();
				s.AreaUsageFlags = s.AreaUsageFlags | TableAreaSettingsUsageFlags.LastColumn;
			};
			m[ "tbllklastrow" ] = delegate( TInterpreter i, IRtfTag t ) { 
				TableSettings s = i.GetCurrentTableSettingsAllocated();
				s.AreaUsageFlags = s.AreaUsageFlags | TableAreaSettingsUsageFlags.LastRow;
			};
			// The no-band tags clear a stripe bit with AND NOT instead of setting one. If the bit
			// is already clear, the flags stay as they were.
			m[ "tbllknocolband" ] = delegate( TInterpreter i, IRtfTag t ) { 
				TableSettings s = i.GetCurrentTableSettingsAllocated();
				s.AreaUsageFlags = s.AreaUsageFlags & ~TableAreaSettingsUsageFlags.FirstColumnStripe;
			};
			m[ "tbllknorowband" ] = delegate( TInterpreter i, IRtfTag t ) { 
				TableSettings s = i.GetCurrentTableSettingsAllocated();
				s.AreaUsageFlags = s.AreaUsageFlags & ~TableAreaSettingsUsageFlags.FirstRowStripe;
			};
			#endregion // Table Style Commands


		}


		#endregion // RegisterTagActions<(Of <<'TInterpreter>>)>

		#region InitializeCurrentTableCellSettingsBorder

		/// <summary>
		/// Gets the current cell settings and creates their Borders container if it is missing. It
		/// then fetches the RichTextBorder for the requested side, creating one only when that side
		/// is empty. The border found or created is passed to SetCurrentBorder, so a second tag for
		/// the same side selects the existing object instead of resetting it.
		/// </summary>
		public static void InitializeCurrentTableCellSettingsBorder( this ITableSettingsInterpreter interpreter, TableCellBorderSide side )
		{
			TableCellSettings cellSettings = interpreter.GetCurrentTableCellSettingsAllocated();
			if ( cellSettings.Borders == null )
				cellSettings.Borders = new TableCellBorderSettings();

			TableCellBorderSettings classSettings = cellSettings.Borders;
			RichTextBorder borderSettings = RtfUtilities.GetBorderSide( classSettings, side );

			if ( borderSettings == null )
			{
				borderSettings = new RichTextBorder();
				// The new border is stored in the cell's border settings before it becomes
				// current. Without this step, anything written to it through the current border
				// would never reach the cell settings.
				RtfUtilities.SetBorderSide( classSettings, side, borderSettings );
			}

			interpreter.SetCurrentBorder( borderSettings );
		}

		#endregion // InitializeCurrentTableCellSettingsBorder

		#region InitializeCurrentTableSettingsBorder

		/// <summary>
		/// Runs the same find-or-create sequence as the cell version, but against the table
		/// settings' TableBorderSettings. Table borders and cell borders therefore stay separate
		/// objects.
		/// </summary>
		public static void InitializeCurrentTableSettingsBorder( this ITableSettingsInterpreter interpreter, TableBorderSide side )
		{
			TableSettings settingsClass = interpreter.GetCurrentTableSettingsAllocated();

			if ( settingsClass.Borders == null )
				settingsClass.Borders = new TableBorderSettings();

			TableBorderSettings setting = settingsClass.Borders;
			RichTextBorder props = RtfUtilities.GetBorderSide( setting, side );

			if ( props == null )
			{
				props = new RichTextBorder();
				RtfUtilities.SetBorderSide( setting, side, props );
			}

			interpreter.SetCurrentBorder( props );

		}

		#endregion // InitializeCurrentTableSettingsBorder

		#region ResetTableRowSettings

		/// <summary>
		/// Clears the per-row state held by the interpreter. With the current table and row
		/// settings set to null, later handlers no longer write into the objects built for the
		/// previous row. The mask goes back to None, so margin unit code 3 has no effect until
		/// trgaph sets the mask bits again.
		/// </summary>
		public static void ResetTableRowSettings( this ITableSettingsInterpreter interpreter )
		{
			interpreter.SetCurrentBorder( null );
			interpreter.CurrentTableCellMarginsUsingRowHalfGap = TableCellMarginSide.None;
			interpreter.CurrentTableRowHalfGapExtent = null;
			interpreter.CurrentTableRowSettings = null;
			interpreter.CurrentTableSettings = null;
		}

		#endregion // ResetTableRowSettings

		#region SetTableAutoFit

		/// <summary>
		/// A true value selects AutoFit, unless the table's preferred width already uses a
		/// Proportional or Relative unit. In that case the method returns and TableLayout keeps its
		/// earlier value. A false value always selects FixedWidth. Example: with PreferredWidth
		/// already Proportional, a true trautofit changes nothing; with PreferredWidth still null,
		/// it sets AutoFit. A width unit that arrives after trautofit does not undo AutoFit.
		/// </summary>
		public static void SetTableAutoFit( this ITableSettingsInterpreter interpreter, bool value )
		{
			TableExtentUnitType? units = null;
			TableSettings setting = interpreter.GetCurrentTableSettingsAllocated();

            if (value)
            {
				// PreferredWidth is nullable; when no width has been set yet, nothing blocks
				// AutoFit.
				if ( setting.PreferredWidth != null )
				{
					units = setting.PreferredWidth.Value.UnitType;
					if ( units == TableExtentUnitType.Proportional || units == TableExtentUnitType.Relative )
						return;
				}

				setting.TableLayout = TableLayout.AutoFit;
            }
            else
            {
				setting.TableLayout = TableLayout.FixedWidth;
			}
		}

		#endregion // SetTableAutoFit

		#region SetTableCellPreferredWidth

		/// <summary>
		/// Changes only the numeric part of the cell's preferred width.
		/// RtfUtilities.UpdateCurrentExtentValue combines the new number with the extent already
		/// stored, and the result is written back.
		/// </summary>
		public static void SetTableCellPreferredWidth( this ITableSettingsInterpreter interpreter, int width )
		{
			TableCellSettings setting = interpreter.GetCurrentTableCellSettingsAllocated();

			setting.PreferredWidth = RtfUtilities.UpdateCurrentExtentValue( setting.PreferredWidth, width );
		}

		#endregion // SetTableCellPreferredWidth

		#region	SetTableCellPreferredWidthUnits

		/// <summary>
		/// Counterpart of SetTableCellPreferredWidth. It passes the raw unit code to
		/// UpdateCurrentExtentUnitType and stores the returned extent as PreferredWidth.
		/// </summary>
		public static void SetTableCellPreferredWidthUnits( this ITableSettingsInterpreter interpreter, int unitType )
		{
			TableCellSettings setting = interpreter.GetCurrentTableCellSettingsAllocated();

			setting.PreferredWidth = RtfUtilities.UpdateCurrentExtentUnitType( setting.PreferredWidth, unitType );
		}
		#endregion // SetTableCellPreferredWidthUnits

		#region SetTableCellSettingsMargin

		/// <summary>
		/// Writes an explicit twips margin for one side of the current cell, then clears that
		/// side's bit in CurrentTableCellMarginsUsingRowHalfGap, so the side no longer counts as
		/// taking the half-gap. Example: after trgaph108 the mask holds all four sides; clpadl50
		/// sets Start to 50 twips and leaves only Top, End and Bottom in the mask.
		/// </summary>
		public static void SetTableCellSettingsMargin( this ITableSettingsInterpreter interpreter, TableCellMarginSide cellMarginSide, int twips )
		{
			TableCellSettings cellSetting = interpreter.GetCurrentTableCellSettingsAllocated();
			TableCellMargins margin = cellSetting.GetMarginsAllocated();

			Extent newValue = new Extent( twips, ExtentUnitType.Twips );
			switch ( cellMarginSide )
			{
				case TableCellMarginSide.Start:
					margin.Start = newValue;
					break;
				case TableCellMarginSide.Top:
					margin.Top = newValue;
					break;
				case TableCellMarginSide.End:
					margin.End = newValue;
					break;
				case TableCellMarginSide.Bottom:
					margin.Bottom = newValue;
					break;
				// Only single-side values are handled. Start | Top raises a Debug.Assert, which
				// does nothing in release builds, and any other combination matches no case. In
				// both cases no margin is written, yet the bit clearing below still runs for every
				// bit in the value.
				case TableCellMarginSide.Start | TableCellMarginSide.Top:	// invalid value.
					System.Diagnostics.Debug.Assert( false, "Invalid TableCellMarginSide value" );
					break;
			}

			// Turn off the Margin bits for this item.
			interpreter.CurrentTableCellMarginsUsingRowHalfGap  = (TableCellMarginSide)((byte)interpreter.CurrentTableCellMarginsUsingRowHalfGap & ~(byte)cellMarginSide);
		}
		#endregion // SetTableCellSettingsMargin

		#region SetTableCellSettingsMarginUnits

		/// <summary>
		/// Handles a cell padding unit tag. Code 0 takes the row's half-gap extent and sets the
		/// side's mask bit, even when no extent is stored. Code 3 writes 0 twips only if the side
		/// still has its half-gap bit, then clears that bit. Any other code, or code 0 with no
		/// half-gap extent, leaves the margin unchanged. Example: trgaph108 then clpadft3 with no
		/// clpadt sets Top to 0; if clpadt20 came first, it had already cleared the Top bit, so
		/// clpadft3 keeps the 20.
		/// </summary>
		public static void SetTableCellSettingsMarginUnits( this ITableSettingsInterpreter interpreter, TableCellMarginSide cellMarginSide, int unitType )
		{
			TableCellSettings cellSettings = interpreter.GetCurrentTableCellSettingsAllocated();
			TableCellMargins marginSettings = cellSettings.GetMarginsAllocated();

			Extent? extValue = null;

			switch ( unitType )
			{
				case 0: // use the current half-gap value.
					{
						extValue = interpreter.CurrentTableRowHalfGapExtent;

						// Turn on the UsingHalfGap bit for this item.
						interpreter.CurrentTableCellMarginsUsingRowHalfGap  = (TableCellMarginSide)((byte)interpreter.CurrentTableCellMarginsUsingRowHalfGap | (byte)cellMarginSide);
						break;
					}
				case 3:
					{
						// The test requires every bit of cellMarginSide to be set, which for a
						// single side means just that side's bit.
						if ( ((byte)interpreter.CurrentTableCellMarginsUsingRowHalfGap  & (byte)cellMarginSide) == (byte)cellMarginSide )
						{
							extValue = new Extent(0, ExtentUnitType.Twips);

							// Turn of the UsingHalfGap bit for this item.
							interpreter.CurrentTableCellMarginsUsingRowHalfGap  = (TableCellMarginSide)((byte)interpreter.CurrentTableCellMarginsUsingRowHalfGap & ~(byte)cellMarginSide);
						}
						break;
					}
			}

			// Empty value means it should be left alone
			if ( extValue == null )
				return;

			// Uses the same side dispatch as SetTableCellSettingsMargin, writing the chosen extent
			// into the cell's own margins.
			switch ( cellMarginSide )
			{
				case TableCellMarginSide.Start:
					marginSettings.Start = extValue.Value;
					break;
				case TableCellMarginSide.Top:
					marginSettings.Top = extValue.Value;
					break;
				case TableCellMarginSide.End:
					marginSettings.End = extValue.Value;
					break;
				case TableCellMarginSide.Bottom:
					marginSettings.Bottom = extValue.Value;
					break;
				case TableCellMarginSide.Start | TableCellMarginSide.Top:	// invalid value.
					System.Diagnostics.Debug.Assert( false, "Invalid TableCellMarginSide value" );
					break;
			}
		}
		#endregion // SetTableCellSettingsMarginUnits

		#region SetTableCellShadingBackground

		/// <summary>
		/// Passes a getter and a setter for the current cell's Shading to RtfUtilities, which
		/// combines the background with the existing shading. Each lambda calls
		/// GetCurrentTableCellSettingsAllocated again, so both act on whichever cell settings are
		/// current when they are invoked.
		/// </summary>
		public static void SetTableCellShadingBackground( this ITableSettingsInterpreter interpreter, ColorInfo background )
		{
			RtfUtilities.SetShadingBackground(
				background, 
				() => { return interpreter.GetCurrentTableCellSettingsAllocated().Shading; },
				(Shading s) => { interpreter.GetCurrentTableCellSettingsAllocated().Shading = s; }
			); 
		}
		#endregion // SetTableCellShadingBackground

		#region SetTableCellShadingPattern

		/// <summary>
		/// Works like the background setter; the nullable pattern is handed to RtfUtilities as
		/// received.
		/// </summary>
		public static void SetTableCellShadingPattern( this ITableSettingsInterpreter interpreter, ShadingPattern? pattern )
		{
			RtfUtilities.SetShadingPattern(
				pattern,
				() => { return interpreter.GetCurrentTableCellSettingsAllocated().Shading; },
				(Shading s) => { interpreter.GetCurrentTableCellSettingsAllocated().Shading = s; }
			); 
		}
		#endregion // SetTableCellShadingPattern

		#region SetTableCellShadingPatternColor

		/// <summary>
		/// Follows the same pattern for the pattern colour. The three shading setters all read and
		/// write the same Shading property of the current cell.
		/// </summary>
		public static void SetTableCellShadingPatternColor( this ITableSettingsInterpreter interpreter, ColorInfo patternColor )
		{
			RtfUtilities.SetShadingPatternColor(
				patternColor,
				() => { return interpreter.GetCurrentTableCellSettingsAllocated().Shading; },
				(Shading s) => { interpreter.GetCurrentTableCellSettingsAllocated().Shading = s; }
			); 
		}
		#endregion // SetTableCellShadingPatternColor

		#region SetTableCellSpacing

		/// <summary>
		/// Every trspd* side tag lands here, so the table keeps a single CellSpacing value in
		/// twips, replacing any earlier one.
		/// </summary>
		public static void SetTableCellSpacing( this ITableSettingsInterpreter interpreter, int twips )
		{
			TableSettings settings = interpreter.GetCurrentTableSettingsAllocated();

			settings.CellSpacing = new Extent(twips, ExtentUnitType.Twips);
		}
		#endregion // SetTableCellSpacing

		#region SetTableCellSpacingUnits

		/// <summary>
		/// Code 0 discards any spacing set so far by nulling CellSpacing; code 3 and every other
		/// code leave it as it is. Because only code 0 acts, trspdfl0 after trspdl clears the
		/// spacing, while trspdfl0 before it is overridden when the value tag sets the spacing
		/// again.
		/// </summary>
		public static void SetTableCellSpacingUnits( this ITableSettingsInterpreter interpreter, int unitType )
		{	
			switch ( unitType )
			{
				case 0:
					interpreter.GetCurrentTableSettingsAllocated().CellSpacing = null;
					break;
				case 3: // twips
					break;
			}
		}
		#endregion // SetTableCellSpacingUnits	
	
		#region SetTableIndent

		/// <summary>
		/// Stores the indent in twips on the table settings, replacing any earlier value.
		/// </summary>
		public static void SetTableIndent( this ITableSettingsInterpreter interpreter, int indent )
		{
			TableSettings setting = interpreter.GetCurrentTableSettingsAllocated();
			setting.TableIndent = new Extent( indent, ExtentUnitType.Twips );
		}

		#endregion // SetTableIndent

		#region SetTableIndentUnits

		/// <summary>
		/// Code 0 removes the indent. Code 3 makes sure an indent exists, defaulting it to 0 twips
		/// when none was set. Other codes change nothing, though the table settings are still
		/// allocated.
		/// </summary>
		public static void SetTableIndentUnits( this ITableSettingsInterpreter interpreter, int unitType )
		{
			TableSettings settings = interpreter.GetCurrentTableSettingsAllocated();

			switch ( unitType )
			{
				case 0:
					settings.TableIndent = null;
					break;
				case 3: // twips
					if ( settings.TableIndent == null )
						settings.TableIndent = new Extent(0, ExtentUnitType.Twips);
					break;
			}
		}
		#endregion // SetTableIndentUnits

		#region SetTablePreferredWidth

		/// <summary>
		/// Table-level counterpart of SetTableCellPreferredWidth, updating the number of the
		/// table's PreferredWidth. SetTableAutoFit reads the unit of this same extent.
		/// </summary>
		public static void SetTablePreferredWidth( this ITableSettingsInterpreter interpreter, int width )
		{
			TableSettings attrs =  interpreter.GetCurrentTableSettingsAllocated();

			attrs.PreferredWidth = RtfUtilities.UpdateCurrentExtentValue( attrs.PreferredWidth, width );
		}

		#endregion // SetTablePreferredWidth
		
		#region SetTablePreferredWidthUnits

		/// <summary>
		/// Updates only the unit of the table's PreferredWidth from the raw code.
		/// </summary>
		public static void SetTablePreferredWidthUnits( this ITableSettingsInterpreter interpreter, int unitType )
		{
			TableSettings attrs =  interpreter.GetCurrentTableSettingsAllocated();

			attrs.PreferredWidth = RtfUtilities.UpdateCurrentExtentUnitType( attrs.PreferredWidth, unitType );
		}
		#endregion // SetTablePreferredWidthUnits

		#region SetTableRowAfterWidth

		/// <summary>
		/// The row-level widths update the current row's settings, not the table's; the After tags
		/// target the trailing empty area.
		/// </summary>
		public static void SetTableRowAfterWidth( this ITableSettingsInterpreter interpreter, int width )
		{
			TableRowSettings attrs = interpreter.GetCurrentTableRowSettingsAllocated();

			attrs.TrailingEmptyAreaPreferredWidth = RtfUtilities.UpdateCurrentExtentValue( attrs.TrailingEmptyAreaPreferredWidth, width );
		}
		#endregion // SetTableRowAfterWidth

		#region SetTableRowAfterWidthUnits

		/// <summary>
		/// Unit half of the trailing empty area's preferred width.
		/// </summary>
		public static void SetTableRowAfterWidthUnits( this ITableSettingsInterpreter interpreter, int unitType )
		{
			TableRowSettings attrs = interpreter.GetCurrentTableRowSettingsAllocated();

			attrs.TrailingEmptyAreaPreferredWidth = RtfUtilities.UpdateCurrentExtentUnitType( attrs.TrailingEmptyAreaPreferredWidth, unitType );
		}
		#endregion // SetTableRowAfterWidthUnits

		#region SetTableRowBeforeWidth

		/// <summary>
		/// Numeric half of the leading empty area's preferred width on the current row.
		/// </summary>
		public static void SetTableRowBeforeWidth( this ITableSettingsInterpreter interpreter, int width )
		{
			TableRowSettings attrs = interpreter.GetCurrentTableRowSettingsAllocated();

			attrs.LeadingEmptyAreaPreferredWidth = RtfUtilities.UpdateCurrentExtentValue( attrs.LeadingEmptyAreaPreferredWidth, width );
		}
		#endregion // SetTableRowBeforeWidth

		#region SetTableRowBeforeWidthUnits

		/// <summary>
		/// Unit half of the leading empty area's preferred width.
		/// </summary>
		public static void SetTableRowBeforeWidthUnits( this ITableSettingsInterpreter interpreter, int unitType )
		{
			TableRowSettings attrs = interpreter.GetCurrentTableRowSettingsAllocated();
			attrs.LeadingEmptyAreaPreferredWidth = RtfUtilities.UpdateCurrentExtentUnitType( attrs.LeadingEmptyAreaPreferredWidth, unitType );
		}
		#endregion // SetTableRowBeforeWidthUnits

		#region SetTableRowHalfGapTwips

		/// <summary>
		/// Applies the half-gap to all four table-level cell margins and records it for the margin
		/// setters: the mask gets all four sides and the extent is kept for unit code 0. Example:
		/// trgaph108 leaves Start, Top, End and Bottom at 108 twips, and a later clpadfl0 copies
		/// 108 into that cell's Start margin.
		/// </summary>
		public static void SetTableRowHalfGapTwips( this ITableSettingsInterpreter interpreter, int twips )
		{
			TableSettings settings = interpreter.GetCurrentTableSettingsAllocated();

			// set table-level setting to apply to all cells.
			TableCellMargins allCells = settings.GetCellMarginsAllocated();
			// Extent is a struct, as its use as Extent? shows, so each side receives its own copy
			// of this value.
			Extent value = new Extent(twips, ExtentUnitType.Twips);
			allCells.Start = value;
			allCells.Top = value;
			allCells.End = value;
			allCells.Bottom = value;

			// Used by cell-level setters to affect the left/right of the cells which begin/end a row.
			interpreter.CurrentTableCellMarginsUsingRowHalfGap  = TableCellMarginSide.Start | TableCellMarginSide.Top | TableCellMarginSide.End | TableCellMarginSide.Bottom;
			interpreter.CurrentTableRowHalfGapExtent = value; 
		}
		#endregion // SetTableRowHalfGapTwips
	
		#region SetTableRowHeight

		/// <summary>
		/// RtfUtilities.GetExtentAndRule splits the height into an extent and an ExtentRule. When
		/// no extent comes back, default(Extent) is used, so a TableRowHeight is still built
		/// carrying the rule.
		/// </summary>
		public static void SetTableRowHeight( this ITableSettingsInterpreter interpreter, int height )
		{
			TableRowSettings settings = interpreter.GetCurrentTableRowSettingsAllocated();

			Extent? ext;
			ExtentRule rule;
			RtfUtilities.GetExtentAndRule( height, out ext, out rule );

			settings.Height = new TableRowHeight( ext == null ? default(Extent) : ext.Value, rule);
			
		}
		#endregion // SetTableRowHeight

		#region SetTableSettingsCellMargin

		/// <summary>
		/// Table-level twin of SetTableCellSettingsMargin. It writes the explicit margin into the
		/// table's CellMargins, overwriting the value trgaph put there, and clears the side's mask
		/// bit. Because the mask is shared with the cell-level setters, a trpadd* tag also stops a
		/// later clpadf*3 from zeroing that side.
		/// </summary>
		public static void SetTableSettingsCellMargin( this ITableSettingsInterpreter interpreter, TableCellMarginSide cellMarginSide, int twips )
		{
			TableSettings settings = interpreter.GetCurrentTableSettingsAllocated();
			TableCellMargins margin = settings.GetCellMarginsAllocated();
			Extent newValue = new Extent( twips, ExtentUnitType.Twips );

			switch ( cellMarginSide )
			{
				case TableCellMarginSide.Start:
					margin.Start = newValue;
					break;
				case TableCellMarginSide.Top:
					margin.Top = newValue;
					break;
				case TableCellMarginSide.End:
					margin.End = newValue;
					break;
				case TableCellMarginSide.Bottom:
					margin.Bottom = newValue;
					break;
				case TableCellMarginSide.Start | TableCellMarginSide.Top:	// invalid value.
					System.Diagnostics.Debug.Assert( false, "Invalid TableCellMarginSide value" );
					break;
			}									   

			// Turn off the Margin bits for this item.
			interpreter.CurrentTableCellMarginsUsingRowHalfGap  = (TableCellMarginSide)((byte)interpreter.CurrentTableCellMarginsUsingRowHalfGap & ~(byte)cellMarginSide);
		}
		#endregion // SetTableSettingsCellMargin

		#region SetTableSettingsCellMarginUnits

		/// <summary>
		/// Table-level twin of SetTableCellSettingsMarginUnits, with the same code rules, writing
		/// into the table's CellMargins. Example: trgaph108 followed directly by trpaddft3 sets the
		/// table's Top cell margin to 0 twips, while trpaddft0 instead copies the stored 108 and
		/// sets the Top bit again.
		/// </summary>
		public static void SetTableSettingsCellMarginUnits( this ITableSettingsInterpreter interpreter, TableCellMarginSide cellMarginSide, int unitType )
		{
			TableSettings settings = interpreter.GetCurrentTableSettingsAllocated();
			TableCellMargins margin = settings.GetCellMarginsAllocated();

			Extent? extValue = null;

			switch ( unitType )
			{
				case 0: // use the current half-gap value.
					{
						extValue = interpreter.CurrentTableRowHalfGapExtent;

						// Turn on the UsingHalfGap bit for this item.
						interpreter.CurrentTableCellMarginsUsingRowHalfGap  = (TableCellMarginSide)((byte)interpreter.CurrentTableCellMarginsUsingRowHalfGap | (byte)cellMarginSide);
						break;
					}
				case 3:
					{
						if ( ((byte)interpreter.CurrentTableCellMarginsUsingRowHalfGap  & (byte)cellMarginSide) == (byte)cellMarginSide )
						{
							extValue = new Extent(0, ExtentUnitType.Twips);

							// Turn of the UsingHalfGap bit for this item.
							interpreter.CurrentTableCellMarginsUsingRowHalfGap  = (TableCellMarginSide)((byte)interpreter.CurrentTableCellMarginsUsingRowHalfGap & ~(byte)cellMarginSide);
						}
						break;
					}
			}

			// Empty value means it should be left alone
			if ( extValue == null )
				return;

			// Reached only with a non-null extent. The side dispatch matches
			// SetTableSettingsCellMargin.
			switch ( cellMarginSide )
			{
				case TableCellMarginSide.Start:
					margin.Start = extValue.Value;
					break;
				case TableCellMarginSide.Top:
					margin.Top = extValue.Value;
					break;
				case TableCellMarginSide.End:
					margin.End = extValue.Value;
					break;
				case TableCellMarginSide.Bottom:
					margin.Bottom = extValue.Value;
					break;
				case TableCellMarginSide.Start | TableCellMarginSide.Top:	// invalid value.
					System.Diagnostics.Debug.Assert( false, "Invalid TableCellMarginSide value" );
					break;
			}			
		}
		#endregion // SetTableSettingsCellMarginUnits

		#endregion // Proper methods
	}
}
