/*
 * Records a return type for the method helper builder. Each As method sets a known-type category
 * plus optional specific and external type names, overwriting any earlier choice, and returns this
 * so calls chain. Argument, Return and Build pass through to the owning
 * ComponentRendererMethodHelperBuilder, so a fluent chain can step back out of this builder.
 * ToJson turns the recorded fields into a JSON object. Destroy is routed to the owner, while
 * DestroyCore only drops the owner link.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
[DontHide()]
[DontObfuscate()]
public class ComponentRendererMethodHelperReturnBuilder
{
/// <summary>
/// The builder this one was created with; Argument, Return, Build and Destroy all go through it.
/// </summary>
[ManuallyReleased()]
private ComponentRendererMethodHelperBuilder _owner;
/// <summary>
/// Emitted as knownType; until an As method runs it holds the enum's default (0) value.
/// </summary>
private TypeDescriptionWellKnownType _wellKnownType;
/// <summary>
/// Emitted as specificType when not null; only AsEnum and AsPublicTypeRef set it to a value.
/// </summary>
private string _specificType;
/// <summary>
/// Emitted as specificExternalType when not null, e.g. "int" after AsInt or the element name after
/// an array method.
/// </summary>
private string _specificExternalType;
/// <summary>
/// Emitted as collectionElementType only when not null.
/// </summary>
private string _collectionElementType;
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder(ComponentRendererMethodHelperBuilder owner)
{
	this._owner = owner;
}
/// <exclude />
public void Destroy()
{
	// Tears down through the owner rather than directly; once DestroyCore has cleared the owner,
	// this does nothing.
	if (this._owner != null)
		this._owner.Destroy();
}
/// <exclude />
internal void DestroyCore()
{
	// Clears only the owner link; the recorded type fields remain, so ToJson still works
	// afterwards.
	this._owner = null;
}
/// <exclude />
public ComponentRendererMethodHelperArgumentBuilder Argument()
{
	// Continues the chain on the owner. Needs a non-null owner, otherwise this throws
	// NullReferenceException, as do Return and Build.
	return this._owner.Argument();
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder Return()
{
	return this._owner.Return();
}
/// <exclude />
public string Build()
{
	return this._owner.Build();
}
/// <exclude />
internal TypeDescriptionWellKnownType WellKnownType
{
	get
	{
		return this._wellKnownType;
	}
}
/// <exclude />
internal string SpecificExternalType
{
	get
	{
		return this._specificExternalType;
	}
}
/// <exclude />
internal string SpecificType
{
	get
	{
		return this._specificType;
	}
}
/// <exclude />
internal string CollectionElementType
{
	get
	{
		return this._collectionElementType;
	}
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsInt()
{
	// Numeric methods share the Number category and differ only in the external name: AsInt gives
	// Number with "int", AsShort gives Number with "short".
	this._wellKnownType = TypeDescriptionWellKnownType.Number;
	this._specificType = null;
	this._specificExternalType = "int";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsPrimitive()
{
	// Unknown with no names, so ToJson emits only knownType.
	this._wellKnownType = TypeDescriptionWellKnownType.Unknown;
	this._specificType = null;
	this._specificExternalType = null;
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsIntArray()
{
	// Array methods use the Array category and put the element name in the external type, so
	// AsIntArray yields Array with "int".
	this._wellKnownType = TypeDescriptionWellKnownType.Array;
	this._specificType = null;
	this._specificExternalType = "int";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsDouble()
{
	this._wellKnownType = TypeDescriptionWellKnownType.Number;
	this._specificType = null;
	this._specificExternalType = "double";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsPixel()
{
	// Same external "double" as AsDouble, but with category Pixel.
	this._wellKnownType = TypeDescriptionWellKnownType.Pixel;
	this._specificType = null;
	this._specificExternalType = "double";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsDoubleArray()
{
	this._wellKnownType = TypeDescriptionWellKnownType.Array;
	this._specificType = null;
	this._specificExternalType = "double";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsDate()
{
	// Date carries no external name.
	this._wellKnownType = TypeDescriptionWellKnownType.Date;
	this._specificType = null;
	this._specificExternalType = null;
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsShort()
{
	this._wellKnownType = TypeDescriptionWellKnownType.Number;
	this._specificType = null;
	this._specificExternalType = "short";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsShortArray()
{
	this._wellKnownType = TypeDescriptionWellKnownType.Array;
	this._specificType = null;
	this._specificExternalType = "short";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsLong()
{
	this._wellKnownType = TypeDescriptionWellKnownType.Number;
	this._specificType = null;
	this._specificExternalType = "long";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsLongArray()
{
	this._wellKnownType = TypeDescriptionWellKnownType.Array;
	this._specificType = null;
	this._specificExternalType = "long";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsPrimitiveArray()
{
	// Array with no element name at all.
	this._wellKnownType = TypeDescriptionWellKnownType.Array;
	this._specificType = null;
	this._specificExternalType = null;
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsPublicTypeRefArray(string publicTypeName)
{
	// publicTypeName goes only to the external type; specificType stays null, unlike in
	// AsPublicTypeRef.
	this._wellKnownType = TypeDescriptionWellKnownType.Array;
	this._specificType = null;
	this._specificExternalType = publicTypeName;
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsFloat()
{
	this._wellKnownType = TypeDescriptionWellKnownType.Number;
	this._specificType = null;
	this._specificExternalType = "float";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsFloatArray()
{
	this._wellKnownType = TypeDescriptionWellKnownType.Array;
	this._specificType = null;
	this._specificExternalType = "float";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsEnum(Type enumType)
{
	this._wellKnownType = TypeDescriptionWellKnownType.ExportedType;
	// Type.Name is the short name without its namespace. A null enumType throws here, after the
	// category is already ExportedType but before the two names change.
	this._specificType = enumType.Name;
	this._specificExternalType = "string";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsString()
{
	this._wellKnownType = TypeDescriptionWellKnownType.String;
	this._specificType = null;
	this._specificExternalType = "string";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsStringArray()
{
	this._wellKnownType = TypeDescriptionWellKnownType.Array;
	this._specificType = null;
	this._specificExternalType = "string";
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsPublicTypeRef(string typeName)
{
	// Uses typeName for both names, e.g. AsPublicTypeRef("Brush") gives ExportedType with specific
	// and external type both "Brush".
	this._wellKnownType = TypeDescriptionWellKnownType.ExportedType;
	this._specificType = typeName;
	this._specificExternalType = typeName;
	var objSpecificRef = new JsonDictionaryObject();
	objSpecificRef["refType"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.StringValue, Value = "name" };
	objSpecificRef["id"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.StringValue, Value = "name" };
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsPoint()
{
	// The geometry categories (Point, PixelPoint, PixelSize, Size, PixelRect, Rect) carry no
	// names.
	this._wellKnownType = TypeDescriptionWellKnownType.Point;
	this._specificType = null;
	this._specificExternalType = null;
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsPixelPoint()
{
	this._wellKnownType = TypeDescriptionWellKnownType.PixelPoint;
	this._specificType = null;
	this._specificExternalType = null;
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsPIxelSize()
{
	this._wellKnownType = TypeDescriptionWellKnownType.PixelSize;
	this._specificType = null;
	this._specificExternalType = null;
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsSize()
{
	this._wellKnownType = TypeDescriptionWellKnownType.Size;
	this._specificType = null;
	this._specificExternalType = null;
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsPixelRect()
{
	this._wellKnownType = TypeDescriptionWellKnownType.PixelRect;
	this._specificType = null;
	this._specificExternalType = null;
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsRect()
{
	this._wellKnownType = TypeDescriptionWellKnownType.Rect;
	this._specificType = null;
	this._specificExternalType = null;
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsMethodRef()
{
	// MethodRef carries no names either.
	this._wellKnownType = TypeDescriptionWellKnownType.MethodRef;
	this._specificType = null;
	this._specificExternalType = null;
        return this;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsBool()
{
	// Boolean pairs with the lower-case external name "boolean".
	this._wellKnownType = TypeDescriptionWellKnownType.Boolean;
	this._specificType = null;
	this._specificExternalType = "boolean";
        return this;
}
/// <exclude />
internal JsonDictionaryItem ToJson()
{
	// knownType is always written, holding the enum value's ToString text; the other keys appear
	// only for non-null fields. AsInt yields {knownType: "Number", specificExternalType: "int"},
	// while AsVoid yields just {knownType: "Void"}.
	var content = new JsonDictionaryObject();
	content["knownType"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.StringValue, Value = this._wellKnownType.ToString() };
	if (this._specificType != null)
	{
		content["specificType"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.StringValue, Value = this._specificType };
	}
	if (this._specificExternalType != null)
	{
		content["specificExternalType"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.StringValue, Value = this._specificExternalType };
	}
	if (this._collectionElementType != null)
	{
		content["collectionElementType"] = new JsonDictionaryValue { Type = JsonDictionaryValueType.StringValue, Value = this._collectionElementType };
	}
	return content;
}
/// <exclude />
public ComponentRendererMethodHelperReturnBuilder AsVoid()
{
	// Void clears both names, so only knownType is emitted.
	this._wellKnownType = TypeDescriptionWellKnownType.Void;
	this._specificType = null;
	this._specificExternalType = null;
        return this;
}
}
}
