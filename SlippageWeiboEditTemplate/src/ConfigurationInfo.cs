using System;
using System.Drawing;

namespace SlippageWeiboEditTemplate
{
    /// <summary>
    /// 配置信息
    /// </summary>
    [Serializable]
    public class ConfigInformation
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; set; }
        /// <summary>
        /// 分辨率
        /// </summary>
        public Size Resolution { get; set; }
        /// <summary>
        /// 背景图片
        /// </summary>
        public string BackgroundImg { get; set; }
    }
}
