/*
 * Walks an RTF font table group and stores every font entry in the owner's FontTable, keyed by
 * font id. The "fonttbl" group's children are visited by this interpreter. Each plain "f" group
 * and each theme-font group is handed to FontInterpreter.LoadFont, whose callback writes the
 * finished font into the table. A thread-static instance per thread is reused through LoadGroup,
 * and the class keeps no state of its own beyond the owner link set up by the base.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
  internal class FontTableInterpreter : InterpreterBase<FontTableInterpreter>
  {
    /// <summary>
    /// Each thread gets its own reused instance.
    /// </summary>
    [ThreadStatic]
    private static FontTableInterpreter _instance;

    private static readonly Dictionary<string, Action<FontTableInterpreter, Itenso.Rtf.IRtfGroup>>
      _groupActionMap = CreateGroupActionMap();

    private static readonly Dictionary<string, Action<FontTableInterpreter, Itenso.Rtf.IRtfTag>>
      _tagActionMap = CreateTagActionMap();

    public FontTableInterpreter()
    {
    }

    protected override Dictionary<string, Action<FontTableInterpreter, Itenso.Rtf.IRtfGroup>> GroupActionMap
    {
      get { return _groupActionMap; }
    }

    /// <summary>
    /// Only the base setup is needed, because all font data goes straight to the owner's FontTable.
    /// </summary>
    protected override void Initialize(RichTextDocumentInterpreter owner)
    {
      base.Initialize(owner);
    }

    public override void OnUnsupportedContentDetected()
    {
      _owner.OnUnsupportedContentDetected();
    }

    protected override Dictionary<string, Action<FontTableInterpreter, Itenso.Rtf.IRtfTag>> TagActionMap
    {
      get { return _tagActionMap; }
    }

    private static Dictionary<string, Action<FontTableInterpreter, Itenso.Rtf.IRtfGroup>> CreateGroupActionMap()
    {
      return new Dictionary<string, Action<FontTableInterpreter, Itenso.Rtf.IRtfGroup>>()
             {
               {
                 "fonttbl",
                 (i, g) => i.VisitChildrenOfGroup(g, (Action) null, (Action) null, (Action<string>) null, true)
               },
               {
                 "f",
                 (i, g) => FontInterpreter.LoadFont(i._owner, g, (id, font) => i._owner.FontTable[id] = font)
               },
               {
                 "flomajor",
                 (i, g) => FontInterpreter.LoadFont(i._owner, g, (id, font) => i._owner.FontTable[id] = font)
               },
               {
                 "fhimajor",
                 (i, g) => FontInterpreter.LoadFont(i._owner, g, (id, font) => i._owner.FontTable[id] = font)
               },
               {
                 "fdbmajor",
                 (i, g) => FontInterpreter.LoadFont(i._owner, g, (id, font) => i._owner.FontTable[id] = font)
               },
               {
                 "fbimajor",
                 (i, g) => FontInterpreter.LoadFont(i._owner, g, (id, font) => i._owner.FontTable[id] = font)
               },
               {
                 "flominor",
                 (i, g) => FontInterpreter.LoadFont(i._owner, g, (id, font) => i._owner.FontTable[id] = font)
               },
               {
                 "fhiminor",
                 (i, g) => FontInterpreter.LoadFont(i._owner, g, (id, font) => i._owner.FontTable[id] = font)
               },
               {
                 "fdbminor",
                 (i, g) => FontInterpreter.LoadFont(i._owner, g, (id, font) => i._owner.FontTable[id] = font)
               },
               {
                 "fbiminor",
                 (i, g) => FontInterpreter.LoadFont(i._owner, g, (id, font) => i._owner.FontTable[id] = font)
               }
             };
    }

    private static Dictionary<string, Action<FontTableInterpreter, Itenso.Rtf.IRtfTag>> CreateTagActionMap()
    {
      return new Dictionary<string, Action<FontTableInterpreter, Itenso.Rtf.IRtfTag>>();
    }

    public static void LoadFontTable(RichTextDocumentInterpreter owner, Itenso.Rtf.IRtfGroup group)
    {
      // Entry point for the table group, which runs on this thread's instance.
      GetInstance(ref _instance).LoadGroup(owner, group);
    }
  }
}
