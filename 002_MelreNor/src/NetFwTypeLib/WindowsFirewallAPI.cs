// The Windows Firewall COM interfaces the manager screen calls (netfw.h). Each keeps every member
// up to the last one called, in the order of the Windows API, so calls reach their own vtable slots.
namespace NetFwTypeLib
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>Specifies the interface properties of the firewall manager class.</summary>
	[ComImport()]
	[Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2")]
	[TypeIdentifier()]
	public interface INetFwMgr
	{
		/// <summary>Gets the Windows Firewall application policy for the local policy store.</summary>
		[DispId(1)]
		INetFwPolicy LocalPolicy
		{
			// InternalCall has the runtime dispatch through the COM vtable, so there is no managed
			// body. With no InterfaceType given, the interface counts as dual, so its slots start
			// after IDispatch.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}

	/// <summary>Defines the IP protocols that open ports can use. These are the same as in WS2tcpip.h</summary>
	[TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_IP_PROTOCOL_")]
	public enum NET_FW_IP_PROTOCOL_
	{
		/// <summary>The TCP protocol.</summary>
		NET_FW_IP_PROTOCOL_TCP = 6,
		/// <summary>The UDP protocol.</summary>
		NET_FW_IP_PROTOCOL_UDP = 17,
		/// <summary>Any protocol.</summary>
		NET_FW_IP_PROTOCOL_ANY = 256
	}

	/// <summary>Defines the IP versions that open ports can use.</summary>
	[TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_IP_VERSION_")]
	public enum NET_FW_IP_VERSION_
	{
		/// <summary>
		/// Implicit values 0 to 3 must match the native enum, so do not reorder or insert members.
		/// </summary>
		NET_FW_IP_VERSION_V4,
		NET_FW_IP_VERSION_V6,
		NET_FW_IP_VERSION_ANY,
		NET_FW_IP_VERSION_MAX
	}

	/// <summary>Defines the types of firewall profiles.</summary>
	[TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_PROFILE_TYPE_")]
	public enum NET_FW_PROFILE_TYPE_
	{
		/// <summary>
		/// Implicit values 0 to 3 must match the native enum. TYPE_MAX only bounds the range and
		/// names no profile.
		/// </summary>
		NET_FW_PROFILE_DOMAIN,
		NET_FW_PROFILE_STANDARD,
		NET_FW_PROFILE_CURRENT,
		NET_FW_PROFILE_TYPE_MAX
	}

	/// <summary>Specifies the scope of network traffic that an open port applies to.</summary>
	[TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_SCOPE_")]
	public enum NET_FW_SCOPE_
	{
		/// <summary>All traffic.</summary>
		NET_FW_SCOPE_ALL,
		/// <summary>The local subnet.</summary>
		NET_FW_SCOPE_LOCAL_SUBNET,
		/// <summary>A custom scope.</summary>
		NET_FW_SCOPE_CUSTOM,
		/// <summary>Not in range.</summary>
		NET_FW_SCOPE_MAX
	}

	/// <summary>Represents an open port.</summary>
	[ComImport()]
	[Guid("E0483BA0-47FF-4D9C-A6D6-7741D0B195F7")]
	[TypeIdentifier()]
	public interface INetFwOpenPort
	{
		/// <summary>Gets or sets the name.</summary>
		[DispId(1)]
		string Name
		{
			// Each property takes two adjacent slots, get_ then put_, as in the native interface,
			// and a read-only property takes one.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>Gets or sets the IP version.</summary>
		[DispId(2)]
		NET_FW_IP_VERSION_ IpVersion
		{
			// The enum crosses as its underlying int, so its values must equal the native ones.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[param: In]
			set;
		}

		/// <summary>Gets or sets the protocol.</summary>
		[DispId(3)]
		NET_FW_IP_PROTOCOL_ Protocol
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[param: In]
			set;
		}

		/// <summary>Gets or sets the port number.</summary>
		[DispId(4)]
		int Port
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[param: In]
			set;
		}

		/// <summary>Gets or sets the scope of the traffic that can pass through the open port.</summary>
		[DispId(5)]
		NET_FW_SCOPE_ Scope
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[param: In]
			set;
		}

		/// <summary>Gets or sets the remote addresses of a custom scope.</summary>
		[DispId(6)]
		string RemoteAddresses
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>Gets or sets whether the open port is enabled.</summary>
		[DispId(7)]
		bool Enabled
		{
			// Without a MarshalAs, bool crosses as VARIANT_BOOL, the type the native property
			// uses.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			[param: In]
			set;
		}
	}

	/// <summary>Represents a set of open ports.</summary>
	[ComImport()]
	[Guid("C0E9D7FA-E07E-430A-B19A-090CE82D92E2")]
	[TypeIdentifier()]
	public interface INetFwOpenPorts : System.Collections.IEnumerable
	{
		/// <summary>Gets the number of open ports in the collection.</summary>
		[DispId(1)]
		int Count
		{
			// Inheriting IEnumerable adds no vtable slot here, so Count is still the first slot
			// after IDispatch.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			get;
		}

		/// <summary>Adds an open port to the collection.</summary>
		/// <param name="Port">The open port to add to the collection.</param>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void Add([In, MarshalAs(UnmanagedType.Interface)] INetFwOpenPort Port);
	}

	/// <summary>Specifies a firewall profile, which contains firewall and Internet Connection Sharing (ICS) settings.</summary>
	[ComImport()]
	[Guid("174A0DDA-E9F9-449D-993B-21AB667CA456")]
	[TypeIdentifier()]
	public interface INetFwProfile
	{
		/// <summary>Gets the type of the profile.</summary>
		[DispId(1)]
		NET_FW_PROFILE_TYPE_ Type
		{
			// Read-only, so only one slot comes before FirewallEnabled.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			get;
		}

		/// <summary>Gets or sets whether the firewall is enabled.</summary>
		[DispId(2)]
		bool FirewallEnabled
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			[param: In]
			set;
		}

		/// <summary>Gets or sets whether exceptions are not allowed.</summary>
		[DispId(3)]
		bool ExceptionsNotAllowed
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			[param: In]
			set;
		}

		/// <summary>Gets or sets whether notifications are disabled.</summary>
		[DispId(4)]
		bool NotificationsDisabled
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			[param: In]
			set;
		}

		/// <summary>Gets or sets whether unicast responses to multicast and broadcast traffic are disabled.</summary>
		[DispId(5)]
		bool UnicastResponsesToMulticastBroadcastDisabled
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			[param: In]
			set;
		}

		/// <summary>Gets the remote administration settings (INetFwRemoteAdminSettings).</summary>
		[DispId(6)]
		object RemoteAdminSettings
		{
			// Kept as object because only its slot matters. GloballyOpenPorts, further down, is
			// reached only if this slot and the next are held.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>Gets the ICMP settings (INetFwIcmpSettings).</summary>
		[DispId(7)]
		object IcmpSettings
		{
			// Kept for the same reason: dropping it would move GloballyOpenPorts onto this slot.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>Gets a collection of globally open ports.</summary>
		[DispId(8)]
		INetFwOpenPorts GloballyOpenPorts
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			get;
		}
	}

	/// <summary>Specifies the interface properties of the policy class.</summary>
	[ComImport()]
	[Guid("D46D2478-9AC9-4008-9DC7-5563CE5536CC")]
	[TypeIdentifier()]
	public interface INetFwPolicy
	{
		/// <summary>Gets the firewall profile that is currently applied to the local computer.</summary>
		[DispId(1)]
		INetFwProfile CurrentProfile
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
