/*
 * A data record for one play arrangement: project and player identity plus the BeginTime–EndTime
 * window. Nothing ties the fields together, so an EndTime before BeginTime is stored as given.
 */
using System;

namespace Elderel.Core.Command.Codes
{
    /// <summary>
    /// 一条播放安排：哪个播放器在什么时段播放哪个项目
    /// </summary>
    public class PlayInfor
    {
        public string ProjectID { get; set; }
        public string PlayerID { get; set; }
        public string ProjectName { get; set; }
        public string PlayerName { get; set; }
        public string PlayerIP { get; set; }
        /// <summary>
        /// 发布完成时间，播放自此开始
        /// </summary>
        public DateTime BeginTime { get; set; }
        /// <summary>
        /// 有效期，播放至此结束
        /// </summary>
        public DateTime EndTime { get; set; }
    }
}
