namespace Elderel.Controls.Editor.Hook
{
    /// <summary>
    /// The numbers are the Win32 hook identifiers, so changing any of them makes a hook request ask
    /// for a different hook type. Only WH_MOUSE is used here, by ActivateMouseHookProcess together
    /// with the caller's thread id. WH_MOUSE and WH_MOUSE_LL both pass a structure that begins with
    /// the cursor point, but their later fields differ. Reading only Point keeps MouseHookStruct
    /// valid for either.
    /// </summary>
    public enum WH_Codes
    {
        /// <summary>
        ///消息筛选钩子，监控用户与菜单、滚动条、消息框和对话框的交互，并协助完成消息的执行.其筛选功能抽象为 idHook=WH_MSGFILTER.
        /// 在MSG结构传送后，建立WH_MESSAGE钩子，则windows经典就会调用它.
        /// 107设置该钩子能捕获用户与消息框、菜单、滚动条的输入事件，以及到其他窗口的消息.
        /// 消息内容由Windows系统传给该钩子过程函数，在hook对象中用代码进行拦截，经处理后给lParam 置零，过程函数就不会再传给系统和其他应用程序.
        /// 钩子的Hook Proc返回为非零时，windows中止对消息的处理,时间段：应用程序调用TranslateMessage,windows系统调用钩子程序抓取消息.
        /// </summary> 
        WH_MSGFILTER = -1,

        /// <summary>
        /// windows系统将消息队列中的消息发往各窗口过程，截获发往system消息队列中的消息,时间段：windows检查完应用程序的中断请求，且该应用程序留有空闲的情况下.
        /// </summary>
        WH_JOURNALRECORD = 0,

        /// <summary>
        /// 回放锁定的消息，即拷贝journal records原始事件.
        /// </summary>
        WH_JOURNALPLAYBACK = 1,

        /// <summary>
        ///截获键盘事件，监控windows系统中消息队列的输入事件(键盘). 
        /// </summary>
        WH_KEYBOARD = 2,


/////////////////////////////////////插入键盘消息缓冲区时调用钩子(需不断调用GetMessage函数进行取样)

        /// <summary>
        /// 截获事件消息，监控发送到事件消息队列的消息. 在调用GetMessage和PeekMessage函数时，windows将消息从发送到事件消息队列.each time a message is deleted from the system message queue and before it is loaded into the application message buffer.
        /// </summary>
        WH_GETMESSAGE = 3,

        /// <summary>
        ///截获发送（非投递）到windows系统的消息（在函数SendMessage等执行发送前被调用）,监控发送到消息接受窗口(目的窗口)过程的消息.
        /// </summary>
        WH_CALLWNDPROC = 4,

        /// <summary>
        /// 截获基于计算机的监控系统中的低级事件，定义用于父窗口、错误、创建、销毁、激活、传递、事件队列移动、键盘键、消息框中的最小化/最大化、移动、改变尺寸、滚动条、系统命令、类命令、屏幕保护、工具条、窗口 
        /// management,等等随用户动作而变的行为等的CBT application，对handPLE着收到CBT的过程必须返回值.
        /// </summary>
        WH_CBT = 5,

        /// <summary>
        /// 与WH_MSGFILTER极为相似，还用于截获用户与消息框，菜单，滚动条的输入事件，并协助他们执行与菜单、滚动条和消息框的条目操作，以及消息的重新发送.
        /// </summary>
        WH_SYSMSGFILTER = 6,

        /// <summary>
        /// 截获鼠标事件，监控windows系统中消息队列的输入事件(鼠标/窗口消息).
        /// </summary>
        WH_MOUSE = 7,

        /// <summary>
        ///监视与 WH_MOUSE 和 WH_KEYBOARD 不相关的windows硬件消息.
        /// </summary>
        WH_HARDWARE = 8,

        /// <summary>
        /// 在安装和运行任何其他挂钩之前，WH_DEBUG挂钩过程在系统调用其他挂钩之前被调用.
        /// </summary>
        WH_DEBUG = 9,

        /// <summary>
        /// 截获Shell程序.
        /// </summary>
        WH_SHELL = 10,

        /// <summary>
        ///  当应用程序的前台线程处于空闲状态时被调用. 线程环境不要求进行信息处理，而应执行低优先级的程序代码.可用于启动当应用程序处于空闲状态时要执行的低优先级任务.
        /// </summary>
        WH_FOREGROUNDIDLE = 11,

        /// <summary>
        ///  截获事件消息，监控已由目的窗口过程处理后的消息.
        /// </summary>
        WH_CALLWNDPROCRET = 12,
        /// <summary>
        /// 作为一个 globle system-wide hook, supported since Windows, 2000/XP
        /// </summary>
        WH_KEYBOARD_LL = 13,

        /// <summary> 
        /// 作为一个 globle system-wide hook, supported since Windows, 2000/XP
        /// </summary>
        WH_MOUSE_LL = 14
        ////MSDN 是这样说的：
        ////WH_CBT 		Useful for computer-based training (CBT) applications    
        ////WH_CALLWNDPROC and WH_CALLWNDPROCRET are useful for monitoring messages sent to windows,     
        ////WH_CALLWNDPROC enables you to monitor messages before Windows sends them to the destination window procedure.     
        ////WH_DEBUG 		Useful for debugging other hook procedures     
        ////WH_GETMESSAGE 	Useful for monitoring messages,Hooking messages    
        ////Windows 2000+ only: WH_KEYBOARD_LL and WH_MOUSE_LL are low-level ,hooking windows-wide mouse and keyboard**    
    }
}
