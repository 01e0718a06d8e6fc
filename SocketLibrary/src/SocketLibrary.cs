using System;
using System.Collections;
using System.Net.Sockets;
using System.Diagnostics;


namespace SocketLibrary
{
    /// <summary>
    /// Values are set explicitly from 0 to 37 with no gaps. Keep existing numbers unchanged and add
    /// new orders at the end, since a value sent by one side must map to the same member on the
    /// other.
    /// </summary>
    public enum OrderType
    {
        RestartComputer=0,
        Close=1,
        TakeScreen=2,  
        Release=3,
        Process=4,
        Finished=5,
        ApplyFile=6,
        DeleteProject=7,
        ApplyMoniton=8,
        ProofDateTime=9,
        ProofIP=10,
        InsertMessage=11,
        UpdatePlayerInfo=12,
        UpdateData=13,
        UpDateOherData=14,
        UpdateServerTag=15,
        ControlVolume=16,
        DeleteAllProject=17,
        DispatcherRelease=18,
        FTPPutPolicy=19,
        GetInfo=20,
        Play=21,
        PowerOff=22,
        ReleaseMusic=23,
        SetPlayList=24,
        SetPlaySchedular=25,
        SetPriority=26,
        Start=27,
        Stop=28,
        UpDataPlayerBandWidth=29,
        UpDataPlayersDataSourceInfo=30,
        UpdateServerInfo=31,
        UpdatePlayer=32,
        SendReceive=33,
        CloseConnect=34,
        Delete=35,
        Image=36,
        GetResource=37
    }

    public delegate void ReceiverMessageHandler(string ReceiverMessage, string RemoteIP, string RemotePort);
    public delegate void ReceiverReplyHandler(string ReceiverReply);
    /// <summary>
    /// FileName is a non-generic ArrayList, so elements are untyped and must be cast by the
    /// handler.
    /// </summary>
    public delegate void ReceiverFileHandler(ArrayList FileName, string AsName, string MarkID);
    public delegate void ReceiverOrderHandler(string ReceiverOrder);
    /// <summary>
    /// Progress and FileLangth are both long, so file sizes above the Int32 range still report
    /// correctly.
    /// </summary>
    public delegate void ReceiverProgressHandler(long Progress, long FileLangth);
    public delegate void SendReplyHandler(string SendReply);

}
