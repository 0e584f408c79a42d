/*
 * Renders SimplestControl into a string and checks three fragments of its HTML: the styled,
 * centered div, the prompt text, and a text input whose id is the control's ClientID.
 */
using System.IO;
using System.Web.UI;
using Xunit;

public class SimplestControlTests
{
    [Fact]
    public void RendersPromptAndInputInStyledDiv()
    {
        var control = new SimplestControl.SimplestControl { ID = "name" };
        var html = new StringWriter();
        control.RenderControl(new HtmlTextWriter(html));

        Assert.Contains("<div align=\"center\" valign=\"middle\" style=\"background-color:NavajoWhite;width:200px;height:30px;\">", html.ToString());
        Assert.Contains("请输入姓名", html.ToString());
        Assert.Contains("<input type=\"text\" size=\"10\" id=\"" + control.ClientID + "\"", html.ToString());
    }
}
