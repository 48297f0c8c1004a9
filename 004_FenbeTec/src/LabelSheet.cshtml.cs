using System;

using RazorGenerator.Templating;

namespace FenbeTec
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public class LabelSheet : RazorTemplateBase
    {
        public string[] Labels { get; set; }
        public string footer { get; set; }
        public override void Execute()
        {
            
#line 1 "Html/LabelSheet.cshtml"
  

#line default
#line hidden

            WriteLiteral("\r\n\r\n");




            WriteLiteral(@"

<!DOCTYPE HTML PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN""
          ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">
<html xmlns=""http://www.w3.org/1999/xhtml"" xml:lang=""en"" lang=""en"">
<head>
    <meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"" />
    <title>Labels</title>
    <style type=""text/css"">
           /****************************************** labels CSS ***************************************/
        .circle{
	        width: 260px;
	        height: 260px;       
            border-radius:260px;
	        font-family: georgia; font-size: 20px; font-style:italic; font-weight: normal; line-height: 40px; text-align: center;
            display:table;
            position:absolute;
            box-sizing:border-box;
        }
        #page{
            height:29cm;
            width:960px;
            padding:40px;
            display:block;
        }

        .circle span {
            display:table-cell;
            vertical-align:middle;
            border-radius:260px;
            padding:20px;
            box-sizing:border-box;
        }

        #one {
	        left: 28px; top: 35px;
        }

        #two {
	        left: 378px; top: 35px;
        }

        #three {
	        left: 729px; top: 35px;
        }

        #four {
	        left: 28px; top: 322px;
        }

        #five {
	        left: 378px; top: 322px;
        }

        #six {
	        left: 729px; top: 322px;
        }

        #seven {
	        left: 28px; top: 610px;
        }

        #eight {
	        left: 378px; top: 610px;
        }

        #nine {
	        left: 729px; top: 610px;
        }

        #ten {
	        left: 28px; top: 895px;
        }

        #eleven {
	        left: 378px; top: 895px;
        }

        #twelve {
	        left: 729px; top: 895px;
        }

        #thirteen {
	        left: 28px; top: 1180px;
        }

        #fourteen {
	        left: 378px; top: 1180px;
        }

        #fifteen {
	        left: 729px; top: 1180px;
        }
        .footer{
            position:fixed;
            bottom:-293px;
            left:0;
        }
    </style>
</head>
<body>
    <!-- 793px X 1122px -->
    <!-- 210mm X 297mm  -->
    <!-- 1mm =  3.7762px-->
    <div id=""page"">
        <!-- x:148 y:30  -->
        <div id=""one"" class=""circle"">
            <span>");


            Write(Labels[0]);

            WriteLiteral("</span>\r\n        </div>\r\n\r\n        <!-- x:112 y:71  -->\r\n        <div id=\"two\" class=\"circle\">\r\n            <span>");


            Write(Labels[1]);

            WriteLiteral("</span>\r\n        </div>\r\n        <!-- x:148 y:112 -->\r\n        <div id=\"three\" class=\"circle\">\r\n            <span>");


            Write(Labels[2]);

            WriteLiteral("</span>\r\n        </div>\r\n        <!-- x:112 y:153  -->\r\n        <div id=\"four\" class=\"circle\">\r\n            <span>");


            Write(Labels[3]);

            WriteLiteral("</span>\r\n        </div>\r\n        <!-- x:148 y:194  -->\r\n        <div id=\"five\" class=\"circle\">\r\n            <span>");


            Write(Labels[4]);

            WriteLiteral("</span>\r\n        </div>\r\n        <!-- x:112 y:235 -->\r\n        <div id=\"six\" class=\"circle\">\r\n            <span>");


            Write(Labels[5]);

            WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div id=\"seven\" class=\"circle\">\r\n            <span>");


            Write(Labels[6]);

            WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div id=\"eight\" class=\"circle\">\r\n            <span>");


            Write(Labels[7]);

            WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div id=\"nine\" class=\"circle\">\r\n            <span>");


            Write(Labels[8]);

            WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div id=\"ten\" class=\"circle\">\r\n            <span>");


            Write(Labels[9]);

            WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div id=\"eleven\" class=\"circle\">\r\n            <span>");


            Write(Labels[10]);

            WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div id=\"twelve\" class=\"circle\">\r\n            <span>");


            Write(Labels[11]);

            WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div id=\"thirteen\" class=\"circle\">\r\n            <span>");


            Write(Labels[12]);

            WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div id=\"fourteen\" class=\"circle\">\r\n            <span>");


            Write(Labels[13]);

            WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div id=\"fifteen\" class=\"circle\">\r\n            <span>");


            Write(Labels[14]);

            WriteLiteral("</span>\r\n        </div>\r\n        <div class=\"footer\">");


            Write(footer);

            WriteLiteral("</div>\r\n    </div>\r\n</body>\r\n</html>");
        }
    }
}
