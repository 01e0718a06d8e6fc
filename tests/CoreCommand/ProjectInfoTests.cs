/*
 * Works a project's scene list through ProjectInfo, both directly and through the facade. Three
 * scenes are inserted, one is moved up and down and another deleted. After each step the order
 * from GetProjectItemInfo is checked, then the max order and the count and play time that
 * GetProjectFormInfo reports.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Elderel.Core.Command;
using Elderel.Core.Facade;
using Xunit;

namespace Elderel.Tests.CoreCommand
{
    [Collection("CoreCommand")]
    public class ProjectInfoTests
    {
        static ProjectInfoTests()
        {
            EbFacade.RegisterCommand<Project>("Project");
            EbFacade.RegisterCommand<ProjectInfo>("ProjectInfo");
        }

        /// <summary>
        /// The asserts read the IT_ID order returned by GetProjectItemInfo as the scenes' play
        /// order.
        /// </summary>
        private static List<string> SceneIds(string projectId)
        {
            DataSet ds = (DataSet)EbFacade.ExecuteSelect("ProjectInfo", "GetProjectItemInfo", projectId, "");
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["IT_ID"].ToString()).ToList();
        }

        [Fact]
        public void ScenesAreInsertedListedMovedAndDeleted()
        {
            string projectId = EbFacade.ExecuteEasy("Project", "ReturnInsertNewProjectName", "", "P" + CoreDatabase.NewId(), "800*600", "").ToString();
            ProjectInfo info = new ProjectInfo(projectId);
            // The three scenes get orders 1, 2, 3 and play times 10, 15 and 5.
            string a = info.InsertItemReturnId(projectId, "\\Project\\ProjectPage\\" + projectId + "\\a.html", 1, "10", "A", 0);
            string b = info.InsertItemReturnId(projectId, "\\Project\\ProjectPage\\" + projectId + "\\b.html", 2, "15", "B", 0);
            string c = info.InsertItemReturnId(projectId, "\\Project\\ProjectPage\\" + projectId + "\\c.html", 3, "5", "C", 0);
            Assert.Equal(new[] { a, b, c }, SceneIds(projectId));

            // Moving b, at order 2, up swaps it with a.
            Assert.True((bool)EbFacade.ExecuteEasy("ProjectInfo", "ProjectItemUp", projectId, "2", b));
            Assert.Equal(new[] { b, a, c }, SceneIds(projectId));
            // c already holds the last order, 3, so it cannot move down and the call returns
            // false.
            Assert.False((bool)EbFacade.ExecuteEasy("ProjectInfo", "ProjectItemDown", projectId, "3", c));
            // b, now at order 1, moves down, which gives back a, b, c.
            Assert.True((bool)EbFacade.ExecuteEasy("ProjectInfo", "ProjectItemDown", projectId, "1", b));
            Assert.Equal(new[] { a, b, c }, SceneIds(projectId));

            // After a, at order 1, is deleted, the max order is 2 rather than 3, so the remaining
            // scenes are renumbered down.
            Assert.True((bool)EbFacade.ExecuteDelete("ProjectInfo", "DeleteProjectItem", "", projectId, a, "1"));
            Assert.Equal(new[] { b, c }, SceneIds(projectId));
            Assert.Equal(2, info.GetMaxItemOrder(projectId));

            DataTable form = (DataTable)((DataSet)EbFacade.ExecuteSelect("ProjectInfo", "GetProjectFormInfo", projectId, "")).Tables[0];
            DataRow row = form.Rows.Cast<DataRow>().Single(r => r["PJ_ID"].ToString() == projectId);
            Assert.Equal(2, row["PJ_ITEM_COUNT"]);
            // The play time is the sum of the remaining scenes, 15 + 5 = 20.
            Assert.Equal(20, row["PJ_PLAY_TIME"]);

            // The project list loads again through the same command.
            form = (DataTable)((DataSet)EbFacade.ExecuteSelect("ProjectInfo", "GetProjectFormInfo", projectId, "")).Tables[0];
            // A second load must report the same count.
            Assert.Equal(2, form.Rows.Cast<DataRow>().Single(r => r["PJ_ID"].ToString() == projectId)["PJ_ITEM_COUNT"]);
        }
    }
}
