/*
 * Three enums whose explicit values match the Win32 SERVICE_* constants for start type, error
 * control and service type.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Reflection;
using global::System.IO;
using global::System.ComponentModel;
using global::System.Management;
using global::System.Runtime.InteropServices;
using global::Microsoft.Win32;


/// <summary>
/// Same numbers the service registry Start value uses.
/// </summary>
public enum ServiceBootFlag
{
    StartBoot = 0x00000000,
    SystemStart = 0x00000001,
    AutoStart = 0x00000002,
    DemandStart = 0x00000003,
    Disabled = 0x00000004
}
public enum ServiceError
{
    Ignore = 0x00000000,
    Normal = 0x00000001,
    Severe = 0x00000002,
    Critical = 0x00000003
}

/// <summary>
/// Bit flags; just two service types declared.
/// </summary>
public enum ServiceType
{ 
    KernelDriver = 0x00000001, 
    Win32OwnProcess = 0x00000010
}
