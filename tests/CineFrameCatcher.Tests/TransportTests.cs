/*
 * Drives COM port choice and film transport through the form's own buttons and handlers on its
 * window thread, by way of Ui.Run. The results are checked against the motor state file that
 * Ui.ReadMotorState reads, using its position, arduino_moves and arduino_command entries. All
 * tests share one running program and its static fields, and they run in name order. Each one
 * therefore chooses Ui.MotorPort first, and several put the StepRocker box, frame count or port
 * back in finally blocks. Two tests use socat to open a pseudo-terminal at /dev/ttyUSB9, which
 * answers once or not at all.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CineFrameCatcher.Tests
{
    /// <summary>COM ports and film transport over the motor stand-in (jobs 11 and 12).</summary>
    public class TransportTests
    {
        private static CineFrameCatcher Main { get { return Ui.Main; } }

        private static T Control<T>(string name) { return Ui.Field<T>(Main, name); }

        /// <summary>
        /// Read from the file on each access, so a value taken before a transport can be compared
        /// with one taken after it.
        /// </summary>
        private static int Position { get { return int.Parse(Ui.ReadMotorState()["position"]); } }

        private static int ArduinoMoves { get { return int.Parse(Ui.ReadMotorState()["arduino_moves"]); } }

        /// <summary>Sets board and frame count and runs a transport to its end.</summary>
        private static void Transport(string board, int frames)
        {
            Ui.Run(() =>
            {
                if (CineFrameCatcher.theFrameCatcher != null)
                {
                    CineFrameCatcher.theFrameCatcher.Dispose();
                    CineFrameCatcher.theFrameCatcher = null;
                }
                // Only the exact string "Arduino" checks CbxArduino; any other board name checks
                // CbxStepRocker.
                Control<CheckBox>(board == "Arduino" ? "CbxArduino" : "CbxStepRocker").Checked = true;
                Control<TextBox>("TbxNFrames").Text = frames.ToString();
                Main.BtnStartTransport.PerformClick();
            });
            // Polls the worker's state on the window thread for up to 60 seconds, and the assert
            // fails if it is still busy then.
            Assert.True(Ui.WaitFor(() => !Main.BwMov.IsBusy, 60000));
        }

        private static void ChoosePort(string port)
        {
            Ui.Run(() =>
            {
                // The list is filled again first, so the port to be chosen is among its items.
                Control<Button>("BtnFindCOM").PerformClick();
                Control<ComboBox>("CbxCOMPorts").SelectedItem = port;
            });
        }

        [Fact]
        public void FindChooseAndConnectThePort()
        {
            ChoosePort(Ui.MotorPort);
            Assert.Contains(Ui.MotorPort, CineFrameCatcher.portNames);
            Assert.Equal(Ui.MotorPort, CineFrameCatcher.theSerialCOMPorts.GetSelectedPortName());
            Assert.Equal(Ui.MotorPort, CineFrameCatcher.theProjParms.GetProjParmS("comPort"));
            Assert.True(CineFrameCatcher.theSerialCOMPorts.GetConnection(Ui.MotorPort));
        }

        [Fact]
        public void ATmclReplyGivesItsValueOrTheStatusThatRefusesIt()
        {
            ChoosePort(Ui.MotorPort);
            SerialCOMPorts ports = CineFrameCatcher.theSerialCOMPorts;
            string answer = null;
            // The call with fourth argument 0 must succeed, and its answer value must match the
            // position in the state file.
            Assert.True(Ui.Run(() => ports.OpenPort() && ports.SendTMCMCommand(1, 6, 1, 0, 0, 2000, out answer)));
            Assert.Equal(Position, ports.GetAnswerValue());
            // The same command with fourth argument 3 returns false, and the answer text carries
            // the status.
            Assert.False(Ui.Run(() => ports.SendTMCMCommand(1, 6, 1, 3, 0, 2000, out answer)));
            Assert.Equal("status 4", answer);
        }

        [Fact]
        public void StepRockerMovesTheFilmByTheFramesSteps()
        {
            ChoosePort(Ui.MotorPort);
            int before = Position;
            Transport("StepRocker", 2);
            // Steps per frame, using integer division, for example 200 * 256 / 8 = 6400, so two
            // frames move 12800 steps.
            int perFrame = CineFrameCatcher.stepsRevolutionI * CineFrameCatcher.msPerFI / CineFrameCatcher.noSprocketsI;
            // A moveType beginning with "b", as "backWard" does, counts the position down.
            int sign = CineFrameCatcher.moveType.StartsWith("b") ? -1 : 1;
            Assert.Equal(before + sign * 2 * perFrame, Position);
            Assert.True(Ui.Run(() => Main.BtnStartTransport.Enabled));
        }

        [Theory]
        [InlineData("CbxStepRocker")]
        [InlineData("CbxArduino")]
        public void StopEndsARunningTransport(string board)
        {
            ChoosePort(Ui.MotorPort);
            int before = Position, moves = ArduinoMoves;
            Ui.Run(() =>
            {
                Control<CheckBox>(board).Checked = true;
                // The frame count is far more than can run before the stop, so the transport is
                // still going when stop is pressed.
                Control<TextBox>("TbxNFrames").Text = "100000";
                Main.BtnStartTransport.PerformClick();
            });
            Thread.Sleep(300);
            // Stop is clicked again at each poll until the worker is no longer busy.
            Assert.True(Ui.WaitFor(() => { Main.BtnStopTransport.PerformClick(); return !Main.BwMov.IsBusy; }, 30000));
            int perFrame = CineFrameCatcher.stepsRevolutionI * CineFrameCatcher.msPerFI / CineFrameCatcher.noSprocketsI;
            // Whole frames moved by the StepRocker plus Arduino moves made; only one board runs,
            // so a value from 1 to 99999 means the transport moved and ended before its 100000
            // frames. For example, 19200 steps at 6400 per frame gives 3.
            Assert.InRange(Math.Abs(Position - before) / perFrame + ArduinoMoves - moves, 1, 99999);
            Ui.Run(() =>
            {
                // Sets back one frame and the StepRocker board for the tests that follow.
                Control<TextBox>("TbxNFrames").Text = "1";
                Control<CheckBox>("CbxStepRocker").Checked = true;
            });
        }

        [Fact]
        public void StopEndsAMoveThatTheBoardNeverReportsDone()
        {
            // The board takes the first move (reply value 25) and then answers nothing more.
            string board = Path.Combine(Ui.WorkDir, "board.sh");
            // The script drops the first 9 bytes it reads, writes one fixed 9-byte reply, and then
            // reads on without ever answering again.
            File.WriteAllText(board, "head -c 9 >/dev/null; printf '\\002\\001\\144\\004\\000\\000\\000\\031\\204'; cat >/dev/null\n");
            // socat links a pseudo-terminal at /dev/ttyUSB9 to the script's input and output.
            var silent = Process.Start(new ProcessStartInfo("socat", "PTY,link=/dev/ttyUSB9,raw,echo=0 EXEC:'sh " + board + "'") { UseShellExecute = false });
            try
            {
                Assert.True(SpinWait.SpinUntil(() => File.Exists("/dev/ttyUSB9"), 5000));
                ChoosePort("/dev/ttyUSB9");
                Ui.Run(() =>
                {
                    Control<CheckBox>("CbxStepRocker").Checked = true;
                    Control<TextBox>("TbxNFrames").Text = "1";
                    Main.BtnStartTransport.PerformClick();
                });
                // Gives the transport time to send its move and wait for a reply that never comes.
                Thread.Sleep(1000);
                Ui.Run(() => Main.BtnStopTransport.PerformClick());
                // Stop must end the wait on the silent board within 5 seconds.
                Assert.True(Ui.WaitFor(() => !Main.BwMov.IsBusy, 5000));
            }
            finally
            {
                silent.Kill();
                silent.WaitForExit();
                File.Delete("/dev/ttyUSB9");  // killed, socat leaves its link
                ChoosePort(Ui.MotorPort);
            }
        }

        [Fact]
        public void ArduinoGetsTheMoveCommandThatTheButtonShows()
        {
            ChoosePort(Ui.MotorPort);
            int moves = ArduinoMoves;
            try
            {
                // As in a debugger run, a control touched from the worker's thread throws.
                Exception error = null;
                // Only the first error is kept; later completions do not overwrite it.
                Main.BwMov.RunWorkerCompleted += (s, e) => error = error ?? e.Error;  // stays for this run
                // Makes any control access from the worker's thread throw, so it shows up in
                // e.Error.
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
                Transport("Arduino", 2);
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
                Assert.Null(error);
                Ui.Run(() => Main.BtnArduinoMC_Click(null, null));
                var state = Ui.ReadMotorState();
                // The transport and the button click together must raise the count by two.
                Assert.Equal(moves + 2, int.Parse(state["arduino_moves"]));
                Assert.Equal(CineFrameCatcher.individualMoveCommand, state["arduino_command"]);
            }
            finally
            {
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
                Ui.Run(() => Control<CheckBox>("CbxStepRocker").Checked = true);
            }
        }

        [Fact]
        public void APortThatDoesNotAnswerGivesTheProgramsMessage()
        {
            // Two joined pseudo-terminals with no reader on the far side, so the port takes writes
            // but never answers.
            var silent = Process.Start(new ProcessStartInfo("socat", "PTY,link=/dev/ttyUSB9,raw,echo=0 PTY,raw,echo=0") { UseShellExecute = false });
            try
            {
                Assert.True(SpinWait.SpinUntil(() => System.IO.File.Exists("/dev/ttyUSB9"), 5000));
                ChoosePort("/dev/ttyUSB9");
                Transport("Arduino", 1);
                // The window's message box must hold the program's own text number 51.
                Assert.Contains(CineFrameCatcher.langValues.GetM(51), Ui.Message);
            }
            finally
            {
                silent.Kill();
                silent.WaitForExit();
                System.IO.File.Delete("/dev/ttyUSB9");  // killed, socat leaves its link
                Ui.Run(() => Control<CheckBox>("CbxStepRocker").Checked = true);
                ChoosePort(Ui.MotorPort);
            }
        }

        /// <summary>
        /// Steps depend on step type: 200 / 8 = 25 full steps, 2 * 200 / 8 = 50 half steps, and 200
        /// * 256 / 1 = 51200 micro steps. They are zero-padded to six digits after the step-type
        /// and direction letters.
        /// </summary>
        [Theory]
        [InlineData("fullstep", "backWard", 8, "FB000025004012")]
        [InlineData("halfstep", "foreward", 8, "HF000050004012")]
        [InlineData("microSteps", "foreward", 1, "MF051200004012")]
        public void TheMoveCommandCarriesStepsDirectionSpeedAndDelay(string stepType, string moveType, int sprockets, string expected)
        {
            // The program's static settings are saved here and restored in finally, since later
            // tests run with the same values.
            string[] saved = { CineFrameCatcher.stepTypeS, CineFrameCatcher.moveType, CineFrameCatcher.rotSpeedRPM, CineFrameCatcher.torque };
            int[] savedI = { CineFrameCatcher.noSprocketsI, CineFrameCatcher.stepsRevolutionI, CineFrameCatcher.msPerFI };
            try
            {
                CineFrameCatcher.stepTypeS = stepType;
                CineFrameCatcher.moveType = moveType;
                CineFrameCatcher.noSprocketsI = sprockets;
                CineFrameCatcher.stepsRevolutionI = 200;
                CineFrameCatcher.msPerFI = 256;
                CineFrameCatcher.rotSpeedRPM = "40";
                CineFrameCatcher.torque = "1";
                Assert.Equal(expected + "1", Ui.Run(() => CineFrameCatcher.CreateMoveCommand("")));
                // A given step count such as "7" takes the place of the computed one, and the rest
                // of the command stays the same.
                Assert.Equal(expected.Substring(0, 2) + "000007004012" + "1", Ui.Run(() => CineFrameCatcher.CreateMoveCommand("7")));
            }
            finally
            {
                CineFrameCatcher.stepTypeS = saved[0]; CineFrameCatcher.moveType = saved[1];
                CineFrameCatcher.rotSpeedRPM = saved[2]; CineFrameCatcher.torque = saved[3];
                CineFrameCatcher.noSprocketsI = savedI[0]; CineFrameCatcher.stepsRevolutionI = savedI[1]; CineFrameCatcher.msPerFI = savedI[2];
            }
        }
    }
}
