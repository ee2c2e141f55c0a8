/*
 * Values match the Windows SC_MONITORPOWER parameter: -1 on, 1 low power, 2 off.
 */
namespace Monitor  
{
    public enum MonitorState
    {
        MonitorStateOn = -1,
        MonitorStateOff = 2,
        MonitorStateStandBy = 1
    }
}
