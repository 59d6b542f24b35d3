/*
 * Builds and registers the root property table for grid cell definitions, covering background,
 * border, alignment, text, bar, font and event entries. Unlike the derived metadata classes, it
 * copies no base table. It also registers no constructor under "DefinitionBase", only the table.
 * When a context has not yet seen this table, it also registers the two event-argument types that
 * the table's @args entries name.
 */
using System;
using System.Collections.Generic;
using Synetors.Serialization;

namespace Synetors.Controls.Description
{
	public class DefinitionBaseDescriptionMetadata
	{
		/// <summary>
		/// Shared across all contexts; it is built once on first use, so every context receives the
		/// same dictionary instance.
		/// </summary>
		private static Dictionary<string, string> _metadata = null;
		private static void EnsureMetadata( TypeDescriptionContext context )
		{
			if ( _metadata == null )
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata( _metadata );
			}

			// Returning here when HasMetadata reports this table also skips the two event-argument
			// registrations below, so they run only for a context that has not seen it.
			if ( context.HasMetadata( _metadata ) )
				return;

            context.MarkSeen( _metadata );

            // Registers the types named by the @args entries of DataBindingRef, DataBoundRef and
            // CellStyleKeyRequestedRef.
            DataBindingEventArgsDescriptionMetadata.Register(context);
            CellStyleRequestedEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata( Dictionary<string, string> metadata )
		{
			metadata["Background"] = "Brush";
			metadata["ConditionalStyles"] = "Collection:GridConditionalStyle:GridConditionalStyleCollection:GridConditionalStyle";
			metadata["Border"] = "Brush";
			metadata["ActivationBorder"] = "Brush";
			metadata["ErrorBorder"] = "Brush";
			metadata["ActualBorder"] = "Brush";
			// Per-side widths are typed Number:int, while the opacity entries use Number:double.
			metadata["BorderLeftWidth"] = "Number:int";
			metadata["BorderTopWidth"] = "Number:int";
			metadata["BorderRightWidth"] = "Number:int";
			metadata["BorderBottomWidth"] = "Number:int";
			metadata["ActivationBorderLeftWidth"] = "Number:int";
			metadata["ActivationBorderTopWidth"] = "Number:int";
			metadata["ActivationBorderRightWidth"] = "Number:int";
			metadata["ActivationBorderBottomWidth"] = "Number:int";
			metadata["ErrorBorderLeftWidth"] = "Number:int";
			metadata["ErrorBorderTopWidth"] = "Number:int";
			metadata["ErrorBorderRightWidth"] = "Number:int";
			metadata["ErrorBorderBottomWidth"] = "Number:int";
			metadata["ActualBackground"] = "Brush";
			metadata["ActualActivationBorder"] = "Brush";
			metadata["ActualErrorBorder"] = "Brush";
			// Settable keys such as StickyRowBackground are paired with an Actual-prefixed key of
			// the same type.
			metadata["StickyRowBackground"] = "Brush";
			metadata["ActualStickyRowBackground"] = "Brush";
			metadata["PinnedRowBackground"] = "Brush";
			metadata["ActualPinnedRowBackground"] = "Brush";
			metadata["LastStickyRowBackground"] = "Brush";
			metadata["ActualLastStickyRowBackground"] = "Brush";
			metadata["ContentOpacity"] = "Number:double";
			metadata["HorizontalAlignment"] = "ExportedType:string:CellContentHorizontalAlignment";
			// The @names list gives, in order, the five allowed values for
			// CellContentHorizontalAlignment.
			metadata["HorizontalAlignment@names"] = "Left;Center;Right;Stretch;Auto";
			metadata["VerticalAlignment"] = "ExportedType:string:CellContentVerticalAlignment";
			metadata["VerticalAlignment@names"] = "Top;Center;Bottom;Stretch;Auto";
			metadata["LineBreakMode"] = "ExportedType:string:TextCellLineBreakMode";
			metadata["LineBreakMode@names"] = "Ellipsis;NoWrap;WordWrap;CharacterWrap";
			metadata["ActualLineBreakMode"] = "ExportedType:string:TextCellLineBreakMode";
			metadata["ActualLineBreakMode@names"] = "Ellipsis;NoWrap;WordWrap;CharacterWrap";
			metadata["TextColor"] = "Brush";
			metadata["ActualTextColor"] = "Brush";
			metadata["IsBarSupported"] = "Boolean";
			metadata["BarBackground"] = "Brush";
			metadata["ActualBarBackground"] = "Brush";
			metadata["BarOutline"] = "Brush";
			metadata["ActualBarOutline"] = "Brush";
			metadata["BarStrokeThickness"] = "Number:int";
			metadata["ActualBarStrokeThickness"] = "Number:int";
			metadata["BarCornerRadius"] = "Number:int";
			metadata["ActualBarCornerRadius"] = "Number:int";
			metadata["PinnedRowOpacity"] = "Number:double";
			metadata["ActualPinnedRowOpacity"] = "Number:double";
			// Font keys carry a parenthesized list of prefixed target names, some with a
			// slash-separated second name, ahead of the base type String or Number:double.
			metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:textStyle/FontFamilyTransform)String";
			metadata["FontSize"] = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double";
			metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";
			metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";
			// Event references combine EventRef, a handler type and a camel-case event name, and
			// each is followed by an @args key naming its argument type.
			metadata["DataBindingRef"] = "EventRef:DataBindingEventHandler:dataBinding";
            metadata["DataBindingRef@args"] = "DataBindingEventArgs";
			metadata["DataBoundRef"] = "EventRef:DataBindingEventHandler:dataBound";
            metadata["DataBoundRef@args"] = "DataBindingEventArgs";
			metadata["CellStyleKeyRequestedRef"] = "EventRef:CellStyleRequestedEventHandler:cellStyleKeyRequested";
            metadata["CellStyleKeyRequestedRef@args"] = "CellStyleRequestedEventArgs";
		}

		public static void Register( TypeDescriptionContext context )
		{
			EnsureMetadata( context );
			// The table is registered under "DefinitionBase" only; no description constructor is
			// registered here.
			context.Register( "DefinitionBase", _metadata );
		}
	}
}
