/*
 * Builds players, projects and releases in the default database, then checks the week JSON that
 * PlayCalendarHandle.ToJSON produces and the order of a day's slots in PlayScheduler. Release
 * creates a project and releases it to the player through ProjectInfo. It then adds a release row
 * and saves a week schedule. The JSON checks match exact substrings, so key order, spacing and
 * escaping all count.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Elderel.Core.Command;
using Elderel.Core.Command.Codes;
using Elderel.Core.Facade;
using Xunit;

namespace Elderel.Tests.CoreCommand
{
    [Collection("CoreCommand")]
    public class PlayCalendarTests
    {
        static PlayCalendarTests()
        {
            // Both commands are used by Release; registration runs once, before any test in the
            // class.
            EbFacade.RegisterCommand<Project>("Project");
            EbFacade.RegisterCommand<ProjectInfo>("ProjectInfo");
        }

        /// <summary>
        /// A project released to the player on 2030-01-01, valid for a month, playing on the given
        /// week schedule.
        /// </summary>
        private static void Release(string playerId, string name, string week)
        {
            string projectId = EbFacade.ExecuteEasy("Project", "ReturnInsertNewProjectName", "", name, "800*600", "").ToString();
            EbFacade.ExecuteEasy("ProjectInfo", "ReleaseProject", projectId, "", name, "", name + ".zip", "pwd", "2030-02-01", new ArrayList { playerId });
            // The release row links the player to the project by id; the four values are bound as
            // @p0 to @p3.
            CoreDatabase.Execute("INSERT INTO EB_PROJECT_RELEASE (PR_ID, PR_PY_ID, PR_PJ_ID, PR_PJ_NAME, PR_LAST_TIME, PR_FINISH_TIME) VALUES (@p0, @p1, @p2, @p3, '2030-01-01 09:00:00', '2030-01-01 09:05:00')",
                CoreDatabase.NewId(), playerId, projectId, name);
            // In the week string, days are separated by '&', each as "Day|start,end"; nothing
            // after the '|' means no play that day.
            Assert.True(new PlayScheduler(projectId).savePlayScheduleWeek("0", "0", "Week", "", week));
        }

        [Fact]
        public void WeekOfAPlayerWithTwoPlays()
        {
            string playerId = CoreDatabase.NewId();
            CoreDatabase.Execute("INSERT INTO EB_PLAYER (PY_ID, PY_NAME, PY_IP, PY_PORT, PY_OS_TYPE) VALUES (@p0, 'Hall', '127.0.0.1', '10000', '1')", playerId);
            // Alpha plays Monday and Tuesday from 08:00 to 12:00.
            Release(playerId, "Alpha", "Mon|08:00,12:00&Tue|08:00,12:00&Wed|&Thu|&Fri|&Sat|&Sun|");
            // Beta plays Monday from 10:00 to 14:00, overlapping Alpha.
            Release(playerId, "Beta", "Mon|10:00,14:00&Tue|&Wed|&Thu|&Fri|&Sat|&Sun|");

            // 2030-01-07 is a Monday, so the week runs to Sunday 2030-01-13.
            string json = PlayCalendarHandle.ToJSON(new DateTime(2030, 1, 7), "1", playerId);
            Assert.StartsWith("{\"Type\":\"1\",\"ID\":\"" + playerId + "\",\"Name\":\"Hall\",\"item\":[", json);
            // Monday is split at every boundary, 08, 10, 12 and 14. The shared 10 to 12 slot names
            // both projects joined by '|'. There is a space after the comma before EndTime but
            // none elsewhere.
            Assert.Contains("{\"Date\":\"2030-01-07\",\"WeekDay\":\"Monday\",\"Note\":\"\",\"ScheduleStruct\":["
                + "{\"StartTime\":\"2030-01-07 08:00:00\", \"EndTime\":\"2030-01-07 10:00:00\", \"ProjectName\":\"Alpha\"},"
                + "{\"StartTime\":\"2030-01-07 10:00:00\", \"EndTime\":\"2030-01-07 12:00:00\", \"ProjectName\":\"Alpha|Beta\"},"
                + "{\"StartTime\":\"2030-01-07 12:00:00\", \"EndTime\":\"2030-01-07 14:00:00\", \"ProjectName\":\"Beta\"}]}", json);
            // On Tuesday only Alpha plays, so its 08:00 to 12:00 span stays one slot.
            Assert.Contains("\"ScheduleStruct\":[{\"StartTime\":\"2030-01-08 08:00:00\", \"EndTime\":\"2030-01-08 12:00:00\", \"ProjectName\":\"Alpha\"}]}", json);
            // The Sunday with no plays has an empty list and closes the item array.
            Assert.Contains("{\"Date\":\"2030-01-13\",\"WeekDay\":\"Sunday\",\"Note\":\"\",\"ScheduleStruct\":[]}]}", json);
        }

        [Fact]
        public void QuotesInThePlayerAndProjectNamesKeepTheJsonValid()
        {
            string playerId = CoreDatabase.NewId();
            CoreDatabase.Execute("INSERT INTO EB_PLAYER (PY_ID, PY_NAME, PY_IP, PY_PORT, PY_OS_TYPE) VALUES (@p0, 'Hall \"A\"', '127.0.0.1', '10000', '1')", playerId);
            Release(playerId, "Al\"pha", "Mon|08:00,12:00&Tue|&Wed|&Thu|&Fri|&Sat|&Sun|");

            string json = PlayCalendarHandle.ToJSON(new DateTime(2030, 1, 7), "1", playerId);
            // The quotes must come out backslash-escaped; in this C# literal, \\\" stands for \".
            Assert.Contains("\"Name\":\"Hall \\\"A\\\"\",\"item\":[", json);
            Assert.Contains("\"ProjectName\":\"Al\\\"pha\"}", json);
        }

        [Fact]
        public void TheDaysSlotsComeInClockOrder()
        {
            string projectId = EbFacade.ExecuteEasy("Project", "ReturnInsertNewProjectName", "", "P" + CoreDatabase.NewId(), "800*600", "").ToString();
            PlayScheduler scheduler = new PlayScheduler(projectId);
            // The slots are given out of order as '$'-separated "start,end" pairs. The result must
            // be 8:00, 9:00, 10:00, which is clock order; a plain string sort would put "10:00"
            // first.
            Assert.True(scheduler.savePlaySchedule("0", "0", "Day", "Monday", "10:00,11:00$9:00,10:00$8:00,9:00"));
            Assert.Equal(new[] { "8:00", "9:00", "10:00" }, scheduler.GetPlayScheduleByType("Day").Rows.Cast<DataRow>().Select(r => r["PC_TIME_START"].ToString()));
        }
    }
}
