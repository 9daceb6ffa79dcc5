namespace SyveNia
{
    /// <summary>
    /// Errors the HMI raises itself. They are numbered above the model's MODEL_ERR_TYPES (up to
    /// 0x212), so an Id in the error log tells which side raised it.
    /// </summary>
    public enum GUI_ERRORS
    {
        ERR_SYSTEM_NOT_READY = 0x300,
        ERR_INVLAID_CHART_RECORD = 0x301,
        ERR_NODE_IS_UPDATING = 0x302,
        ERR_NODE_REQUIRES_REBOOT = 0x303
    }
}
