/*
 * Turns a command name into its OrderType value by exact, case-sensitive comparison, so "close" or
 * " Close" does not match. ProtocolHelper.GetOrderProtocol does not use this map; it reads the
 * order type as a number.
 */
namespace SocketLibrary
{
    public class GetOrderType
    {
        public static OrderType GetOrderTypeForString(string strOrderType)
        {
            switch (strOrderType)
            {
                case "RestartComputer":
                    return OrderType.RestartComputer;
                case "Close":
                    return OrderType.Close;
                case "PowerOff":
                    return OrderType.PowerOff;
                case "TakeScreen":
                    return OrderType.TakeScreen;
                case "Release":
                    return OrderType.Release;
                case "Process":
                    return OrderType.Process;
                case "Finished":
                    return OrderType.Finished;
                case "ApplyFile":
                    return OrderType.ApplyFile;
                case "DeleteProject":
                    return OrderType.DeleteProject;
                case "ApplyMoniton":
                    return OrderType.ApplyMoniton;
                case "ProofDateTime":
                    return OrderType.ProofDateTime;
                case "ProofIP":
                    return OrderType.ProofIP;
                case "InsertMessage":
                    return OrderType.InsertMessage;
                case "UpdateData":
                    return OrderType.UpdateData;
                case "UpdatePlayerInfo":
                    return OrderType.UpdatePlayerInfo;
                case "UpdatePlayer":
                    return OrderType.UpdatePlayer;
                // Callers must send these spellings exactly as written here, including
                // "ApplyMoniton" and "UpDateOherData".
                case "UpDateOherData":
                    return OrderType.UpDateOherData;
                case "UpdateServerTag":
                    return OrderType.UpdateServerTag;
                // An unknown name, or a null string, falls through to OrderType.Finished, so an
                // unrecognised command cannot be told apart from a real "Finished".
                default:
                    return OrderType.Finished;
            }
        }

    }
}
