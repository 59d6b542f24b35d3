/*
 * Describes a grid column group by extending the column description with a child column array,
 * collapse and expansion flags and a template reference string. Each setter stores the value and
 * calls MarkDirty with the property name. WebColumnLayoutDescription derives from this class and
 * changes only Type.
 */
using System;
using System.ComponentModel;
using Synetors.Collections;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class WebColumnGroupDescription : WebColumnDescription
	{
		public override string Type
		{
			get { return "WebColumnGroup"; }
		}
		WebColumnDescription[] _children;
		[ClientName(@"children")]
		public WebColumnDescription[] Children
		{
			get
			{
				return _children;
			}
			// Only replacing the whole array reaches this setter. Writing into an element of the
			// current array goes through no setter and so calls no MarkDirty.
			set
			{
				_children = value;
				MarkDirty("Children");
			}
		}

		bool _collapsible;
		[ClientName(@"collapsible")]
		public bool Collapsible
		{
			get
			{
				return _collapsible;
			}
			set
			{
				_collapsible = value;
				MarkDirty("Collapsible");
			}
		}

		bool _expanded;
		[ClientName(@"expanded")]
		public bool Expanded
		{
			get
			{
				return _expanded;
			}
			set
			{
				_expanded = value;
				MarkDirty("Expanded");
			}
		}

		string _collapsibleIndicatorTemplateRef;
		[ClientName(@"collapsibleIndicatorTemplateRef")]
		public string CollapsibleIndicatorTemplateRef
		{
			get
			{
				return _collapsibleIndicatorTemplateRef;
			}
			set
			{
				_collapsibleIndicatorTemplateRef = value;
				MarkDirty("CollapsibleIndicatorTemplateRef");
			}
		}

		[DontObfuscate]
		private static bool __canMarshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ColumnGroup";
	}
}
