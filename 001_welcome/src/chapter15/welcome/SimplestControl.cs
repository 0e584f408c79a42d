/*
 * Renders a styled div with a prompt and a small text box, after whatever WebControl's own
 * rendering writes.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SimplestControl
{
	public class SimplestControl :  WebControl
	{
		protected override void Render(HtmlTextWriter writer)
		{
			base.Render(writer);
			// Queued styles and attributes attach to the next RenderBeginTag call, so they must
			// come before the div's begin tag.
			writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "NavajoWhite");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "200px");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "30px");
			writer.AddAttribute(HtmlTextWriterAttribute.Align, "center");
			writer.AddAttribute(HtmlTextWriterAttribute.Valign, "middle");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.WriteLine("请输入姓名");
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.AddAttribute(HtmlTextWriterAttribute.Size, "10");
			// The input's id is the control's ClientID.
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
			writer.RenderBeginTag(HtmlTextWriterTag.Input); 
			// End tags close the most recently opened tag: first the input, then the div.
			writer.RenderEndTag();
			writer.RenderEndTag();
		}
	}
}
