/*
 * A column of an import template (NPOIHelper.DownloadIMportReceivableTemplate): its name and the
 * values it allows, of which the one at DictView.NoView is shown under the name.
 */
using System.Collections.Generic;

namespace Common
{
    public class MyTemplateColumn
    {
        public string ColumnName { get; set; }

        public List<string> MustValues { get; set; } = new List<string>();
    }

    public class DictView
    {
        public const int NoView = 1;
    }
}
