using System;
using System.Collections.Generic;
using System.Drawing;

namespace DrawEditTemplate
{
    /// <summary>
    /// 参与抽奖者
    /// </summary>
    [Serializable]
    public class Participator
    {
        public string Name { get; set; }

        /// <summary>
        /// Text after the colon; may be empty.
        /// </summary>
        public string Phone { get; set; }
    }
    /// <summary>
    /// Participator is marked serializable too, since this class holds a list of them.
    /// </summary>
    [Serializable]
    /// <summary>
    /// 配置信息
    /// </summary>
    public class ConfigInformation
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 分辨率
        /// </summary>
        public Size Resolution { get; set; }
        /// <summary>
        /// 参与抽奖者
        /// </summary>
        public List<Participator> Participators { get; set; }
        /// <summary>
        /// 背景图片
        /// </summary>
        public string BackgroundImg { get; set; }
    }

}
