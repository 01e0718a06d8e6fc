/*
 * Starts a SocketServer on a free loopback port to act as the player and registers that player in
 * the database. A Release task is then created for it through the facade. The test checks the
 * task's stored parameters and the release row, then polls until the task status moves on from
 * Created. It also waits until the player has written the package, byte for byte, under
 * Project\<name>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elderel.Core.Command;
using Elderel.Core.Facade;
using SocketLibrary;
using Xunit;

namespace Elderel.Tests.CoreCommand
{
    [Collection("CoreCommand")]
    public class TaskTests
    {
        static TaskTests()
        {
            EbFacade.RegisterCommand<Project>("Project");
            EbFacade.RegisterCommand<Task>("Task");
        }

        [Fact]
        public void ReleaseTaskReachesThePlayer()
        {
            // Port 0 lets the system choose a free port; the probe is stopped so that the
            // SocketServer can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            SocketServer player = new SocketServer(port);
            player.StartListen();

            string playerId = CoreDatabase.NewId();
            CoreDatabase.Execute("INSERT INTO EB_PLAYER (PY_ID, PY_NAME, PY_IP, PY_PORT, PY_OS_TYPE) VALUES (@p0, 'Hall', '127.0.0.1', @p1, '1')", playerId, port.ToString());
            string projectId = EbFacade.ExecuteEasy("Project", "ReturnInsertNewProjectName", "", "P" + CoreDatabase.NewId(), "800*600", "").ToString();
            string name = "Lobby" + CoreDatabase.NewId();
            // The package goes in the video list: the test host's startup folder is not the
            // program folder, where the task looks for the project's own zip.
            string package = Path.Combine(Path.GetTempPath(), name + ".zip");
            // The package is seven bytes long; the wait below looks for exactly that length.
            File.WriteAllBytes(package, new byte[] { 80, 75, 5, 6, 1, 2, 3 });

            Dictionary<string, object> request = new Dictionary<string, object> {
                { "TaskType", "Release" }, { "ProjectId", projectId }, { "ProjectName", name }, { "ZipFileName", name + ".zip" },
                { "VideoList", package }, { "ZipPassword", "secret" } };
            // The request dictionary holds the task's parameters, and the list names the players
            // that get it.
            Assert.True((bool)EbFacade.ExecuteEasy("Task", "TaskCreate", "", request, new ArrayList { playerId }));

            string taskId = CoreDatabase.Scalar("SELECT TK_ID FROM EB_TASK WHERE TK_PY_ID = @p0 AND TK_TYPE = 'Release'", playerId).ToString();
            Assert.Equal("secret", CoreDatabase.Scalar("SELECT TKP_VALUE FROM EB_TASK_PARAM WHERE TKP_TK_ID = @p0 AND TKP_NAME = 'ZipPassword'", taskId));
            // The player downloads from this machine's address, not from its own loopback.
            Assert.Equal("http://" + Tools.Instance().GetIp() + ":9090/OnlineServer", CoreDatabase.Scalar("SELECT TKP_VALUE FROM EB_TASK_PARAM WHERE TKP_TK_ID = @p0 AND TKP_NAME = 'Server'", taskId));
            // SQLite returns COUNT(*) as a long, hence 1L.
            Assert.Equal(1L, CoreDatabase.Scalar("SELECT COUNT(*) FROM EB_PROJECT_RELEASE WHERE PR_PY_ID = @p0 AND PR_PJ_ID = @p1 AND PR_LAST_TIME IS NOT NULL", playerId, projectId));

            // The player stores what it receives under Project\<project name>, and its reply
            // moves the task on from Created.
            string received = Path.Combine(Environment.CurrentDirectory, "Project", name, name + ".zip");
            string status = "SELECT TK_STATUS FROM EB_TASK WHERE TK_ID = @p0";
            // This polls at most 100 times, 100 ms apart, so about 10 s, and stops as soon as the
            // status changes.
            for (int i = 0; i < 100 && (string)CoreDatabase.Scalar(status, taskId) == "Created"; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(OrderType.Process.ToString(), CoreDatabase.Scalar(status, taskId));
            // Waiting for the full length of 7 keeps a partly written file from being compared.
            for (int i = 0; i < 100 && !(File.Exists(received) && new FileInfo(received).Length == 7); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(File.ReadAllBytes(package), File.ReadAllBytes(received));
        }
    }
}
