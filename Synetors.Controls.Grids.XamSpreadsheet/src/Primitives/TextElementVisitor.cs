using System;
using System.Collections.Generic;

namespace Synetors.Controls.Primitives
{
    // Serves as a base class for integrating with components using the Accept pattern
    internal class TextElementVisitor
    {
        #region Protected methods

        // Visits a text element. This is usually the starting point for any visitor.
        internal virtual void VisitTextElement(System.Windows.Documents.TextElement textElement)
        {
            // The type checks run in order. An element matching none of them goes to
            // VisitUnknownTextElement.
            if (textElement is System.Windows.Documents.Inline)
            {
                this.VisitInline(textElement as System.Windows.Documents.Inline);
                return;
            }

            if (textElement is System.Windows.Documents.Block)
            {
                this.VisitBlock(textElement as System.Windows.Documents.Block);
                return;
            }

            if (textElement is System.Windows.Documents.ListItem)
            {
                this.VisitListItem(textElement as System.Windows.Documents.ListItem);
                return;
            }

            this.VisitUnknownTextElement(textElement);
        }

        // Visits an inline instance.
        protected virtual void VisitInline(System.Windows.Documents.Inline inline)
        {
            // Run and LineBreak are checked before Span. Span is the only inline kind this class
            // walks into.
            if (inline is System.Windows.Documents.Run)
            {
                this.VisitRun(inline as System.Windows.Documents.Run);
                return;
            }
            if (inline is System.Windows.Documents.LineBreak)
            {
                this.VisitLineBreak(inline as System.Windows.Documents.LineBreak);
                return;
            }
            if (inline is System.Windows.Documents.Span)
            {
                this.VisitSpan(inline as System.Windows.Documents.Span);
                return;
            }

            this.VisitUnknownInline(inline);
        }

        // Visits a Run instance.
        protected virtual void VisitRun(System.Windows.Documents.Run run)
        {
        }

        // Visits a LineBreak instance.
        protected virtual void VisitLineBreak(System.Windows.Documents.LineBreak lineBreak)
        {
        }

        // Visits a Span instance. The default implementation of this method will call this.VisitInline for each of the children.
        protected virtual void VisitSpan(System.Windows.Documents.Span span)
        {
            foreach (var inline in span.Inlines)
            {
                this.VisitInline(inline);
            }
        }

        // Visits an unknown inline type.
        protected virtual void VisitUnknownInline(System.Windows.Documents.Inline unknown)
        {
        }

        // Visits a Block instance.
        protected virtual void VisitBlock(System.Windows.Documents.Block block)
        {
            // Paragraph, Section and List are the block kinds dispatched here. Any other block,
            // such as a table, goes to VisitUnknownBlock and its children are not visited.
            if (block is System.Windows.Documents.Paragraph)
            {
                this.VisitParagraph(block as System.Windows.Documents.Paragraph);
                return;
            }
            if (block is System.Windows.Documents.Section)
            {
                this.VisitSection(block as System.Windows.Documents.Section);
                return;
            }
            if (block is System.Windows.Documents.List)
            {
                this.VisitList(block as System.Windows.Documents.List);
                return;
            }

            this.VisitUnknownBlock(block);
        }

        // Visits a Paragraph instance. The default implementation of this method will call this.VisitInline for each of the children.
        protected virtual void VisitParagraph(System.Windows.Documents.Paragraph paragraph)
        {
            foreach (var inline in paragraph.Inlines)
            {
                this.VisitInline(inline);
            }
        }

        // Visits a Section instance. The default implementation of this method will call this.VisitBlock for each of the children.
        protected virtual void VisitSection(System.Windows.Documents.Section section)
        {
            foreach (var block in section.Blocks)
            {
                this.VisitBlock(block);
            }
        }

        // Visits a List instance. The default implementation of this method will call this.VisitListItem for each of the children.
        protected virtual void VisitList(System.Windows.Documents.List list)
        {
            foreach (var listitem in list.ListItems)
            {
                this.VisitListItem(listitem);
            }
        }

        // Visits an unknown block type.
        protected virtual void VisitUnknownBlock(System.Windows.Documents.Block unknown)
        {
        }

        // Visits a ListItem instance. The default implementation of this method will call this.VisitBlock for each of the children.
        protected virtual void VisitListItem(System.Windows.Documents.ListItem listitem)
        {
            foreach (var block in listitem.Blocks)
            {
                this.VisitBlock(block);
            }
        }

        // Visits an unknown TextElement type.
        protected virtual void VisitUnknownTextElement(System.Windows.Documents.TextElement unknown)
        {
        }

        #endregion
    }
}
