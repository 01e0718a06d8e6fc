/*
 * A singly linked chain of half-open time ranges. InPlayTime, Clone and ToArray all walk from the
 * current node through NextTime to null, so a node only sees itself and the ranges after it. The
 * chain must end in null, or the loops and the recursive Clone never finish.
 */
using System;
using System.Collections.Generic;

namespace Elderel.Core.Command.Codes
{
    /// <summary>
    /// 一天中的播放时段，按开始时间用 NextTime 串成链表
    /// </summary>
    public class PlayDayTime
    {
        /// <summary>
        /// The ends of a range are readonly, and only NextTime can be relinked.
        /// </summary>
        private readonly DateTime _BeginTime;
        private readonly DateTime _EndTime;

        public PlayDayTime(DateTime begin, DateTime end, PlayDayTime next)
        {
            _BeginTime = begin;
            _EndTime = end;
            NextTime = next;
        }

        /// <summary>
        /// 开始时间（包含）
        /// </summary>
        public DateTime BeginTime
        {
            get { return _BeginTime; }
        }

        /// <summary>
        /// 结束时间（不包含）
        /// </summary>
        public DateTime EndTime
        {
            get { return _EndTime; }
        }

        /// <summary>
        /// 下一个时段，没有时为 null
        /// </summary>
        public PlayDayTime NextTime { get; set; }

        /// <summary>
        /// 时间点是否落在本时段或其后任一时段内
        /// </summary>
        public bool InPlayTime(DateTime time)
        {
            for (PlayDayTime t = this; t != null; t = t.NextTime)
            {
                // The end time is excluded and whole DateTime values, date included, are compared,
                // e.g. a 08:00–12:00 range matches 11:59 but not 12:00. Range order is not checked
                // and not needed here.
                if (time >= t.BeginTime && time < t.EndTime)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 复制整条时段链
        /// </summary>
        public PlayDayTime Clone()
        {
            // Recursion copies every node down the chain, one call per node.
            return new PlayDayTime(_BeginTime, _EndTime, NextTime == null ? null : NextTime.Clone());
        }

        /// <summary>
        /// 本时段及其后所有时段，按链表顺序
        /// </summary>
        public PlayDayTime[] ToArray()
        {
            List<PlayDayTime> times = new List<PlayDayTime>();
            for (PlayDayTime t = this; t != null; t = t.NextTime)
            {
                times.Add(t);
            }
            // The array holds the chain's own nodes, not copies, so changing an element's NextTime
            // changes the chain.
            return times.ToArray();
        }
    }
}
