/*
 * Serves the newest schedule for one program: a NewestCasingData with a seven-day window goes to
 * the base class, and GetConvertByProject sets its query date, fetches that program's records,
 * keeps one per ProjectID and groups them.
 */
using System;
using System.Collections.Generic;

namespace Elderel.Core.Command.Codes
{
    /// <summary>
    /// 最新播放日程 利用NewestCasingData类解析
    /// </summary>
    public class NewestPlayCalendar : DBDataConvert 
    {
        public NewestPlayCalendar()
            : base(new NewestCasingData())
        { }
        public override SPCMetadata[][] GetConvertByProject(DateTime cur, string id)
        {
            this._Casor.QueryDate = cur;
            SPCMetadata[] spcs = this._Casor.GetAreaProjectDatas(id);
            List<SPCMetadata> other = new List<SPCMetadata>();
            List<string> otherKeys = new List<string>();
            for (int i = 0; i < spcs.Length; i++)
            {
                SPCMetadata tmp = spcs[i];
                if (tmp.Data as PlayInfor != null)
                {
                    PlayInfor spc = tmp.Data as PlayInfor;
                    // Records from several players can share a ProjectID; only the first one is
                    // kept.
                    if (!otherKeys.Contains(spc.ProjectID))
                    {
                        other.Add(tmp);
                        otherKeys.Add(spc.ProjectID);
                    }
                }
            }
            return DatasGrouping(other.ToArray());
        }
    }
}
