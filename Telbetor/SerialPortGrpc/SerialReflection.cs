/*
 * Builds, once per process, the Protocol Buffers file descriptor that the SerialPortGrpc message
 * classes use for reflection. The static constructor decodes an embedded base64 blob to bytes. It
 * passes those bytes to FromGeneratedCode, together with a table that ties each message class to
 * its parser and property names. Descriptor then hands out that single instance. Initialization
 * happens inside a static constructor, so the runtime finishes it before any code can read
 * Descriptor, and callers never see the field unset.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SerialPortGrpc {

  public static partial class SerialReflection {

    #region Descriptor
    /// <summary>
    /// Reading this property is what triggers the static constructor the first time. Later reads
    /// return the same cached object.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only in the static constructor. The field is not readonly, but no other writer
    /// appears here.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this exactly once, before the first access to any static member, and blocks
    /// other threads until it completes. If the data fails to decode or parse, the exception
    /// surfaces as a TypeInitializationException. Every later access to Descriptor then throws as
    /// well.
    /// </summary>
    static SerialReflection() {
      // The fragments are joined in order and only then decoded as one base64 string. Editing,
      // reordering or dropping any fragment changes the decoded bytes and breaks descriptor
      // parsing.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiZIYWwvR3JwY1NlcmlhbFBvcnQvUHJvdG9zL3NlcmlhbC5wcm90byJZChVP",
            "cGVuU2VyaWFsUG9ydFJlcXVlc3QSEQoJcG9ydF9uYW1lGAEgASgJEhoKEmlu",
            "YWN0aXZpdHlfdGltZW91dBgCIAEoBRIRCgljbGllbnRfaWQYAyABKAUiKwoW",
            "Q2xvc2VTZXJpYWxQb3J0UmVxdWVzdBIRCgljbGllbnRfaWQYASABKAUiLwoM",
            "V3JpdGVSZXF1ZXN0EgwKBGRhdGEYASABKAwSEQoJY2xpZW50X2lkGAIgASgF",
            "IhoKBUVtcHR5EhEKCWNsaWVudF9pZBgBIAEoBSIxCiBMaXN0QXZhaWxhYmxl",
            "U2VyaWFsUG9ydHNSZXNwb25zZRINCgVwb3J0cxgBIAMoCSJDCg9SZWFkRGF0",
            "YVJlcXVlc3QSDgoGb2Zmc2V0GAEgASgFEg0KBWNvdW50GAIgASgFEhEKCWNs",
            "aWVudF9pZBgDIAEoBSIzChBSZWFkRGF0YVJlc3BvbnNlEgwKBGRhdGEYASAB",
            "KAwSEQoJY2xpZW50X2lkGAIgASgFIssBChhTZXRQb3J0UHJvcGVydGllc1Jl",
            "cXVlc3QSEQoJYmF1ZF9yYXRlGAEgASgFEhEKCWRhdGFfYml0cxgCIAEoBRIS",
            "CgpkdHJfZW5hYmxlGAMgASgIEg4KBnBhcml0eRgEIAEoCRISCgpydHNfZW5h",
            "YmxlGAUgASgIEhEKCXN0b3BfYml0cxgGIAEoCRIUCgxyZWFkX3RpbWVvdXQY",
            "ByABKAUSFQoNd3JpdGVfdGltZW91dBgIIAEoBRIRCgljbGllbnRfaWQYCSAB",
            "KAUiyQEKFlBvcnRQcm9wZXJ0aWVzUmVzcG9uc2USEQoJYmF1ZF9yYXRlGAEg",
            "ASgFEhEKCWRhdGFfYml0cxgCIAEoBRISCgpkdHJfZW5hYmxlGAMgASgIEg4K",
            "BnBhcml0eRgEIAEoCRISCgpydHNfZW5hYmxlGAUgASgIEhEKCXN0b3BfYml0",
            "cxgGIAEoCRIUCgxyZWFkX3RpbWVvdXQYByABKAUSFQoNd3JpdGVfdGltZW91",
            "dBgIIAEoBRIRCgljbGllbnRfaWQYCSABKAUiIQoOSXNPcGVuUmVzcG9uc2US",
            "DwoHaXNfb3BlbhgBIAEoCCIwCg9PcGVyYXRpb25TdGF0dXMSDgoGc3RhdHVz",
            "GAEgASgJEg0KBWVycm9yGAIgASgJMvIEChFTZXJpYWxQb3J0U2VydmljZRI6",
            "Cg5PcGVuU2VyaWFsUG9ydBIWLk9wZW5TZXJpYWxQb3J0UmVxdWVzdBoQLk9w",
            "ZXJhdGlvblN0YXR1cxI8Cg9DbG9zZVNlcmlhbFBvcnQSFy5DbG9zZVNlcmlh",
            "bFBvcnRSZXF1ZXN0GhAuT3BlcmF0aW9uU3RhdHVzEigKBVdyaXRlEg0uV3Jp",
            "dGVSZXF1ZXN0GhAuT3BlcmF0aW9uU3RhdHVzEkUKGExpc3RBdmFpbGFibGVT",
            "ZXJpYWxQb3J0cxIGLkVtcHR5GiEuTGlzdEF2YWlsYWJsZVNlcmlhbFBvcnRz",
            "UmVzcG9uc2USLwoIUmVhZERhdGESEC5SZWFkRGF0YVJlcXVlc3QaES5SZWFk",
            "RGF0YVJlc3BvbnNlEkAKEVNldFBvcnRQcm9wZXJ0aWVzEhkuU2V0UG9ydFBy",
            "b3BlcnRpZXNSZXF1ZXN0GhAuT3BlcmF0aW9uU3RhdHVzEjQKEUdldFBvcnRQ",
            "cm9wZXJ0aWVzEgYuRW1wdHkaFy5Qb3J0UHJvcGVydGllc1Jlc3BvbnNlEisK",
            "D0Rpc2NhcmRJbkJ1ZmZlchIGLkVtcHR5GhAuT3BlcmF0aW9uU3RhdHVzEiwK",
            "EERpc2NhcmRPdXRCdWZmZXISBi5FbXB0eRoQLk9wZXJhdGlvblN0YXR1cxIh",
            "CgZJc09wZW4SBi5FbXB0eRoPLklzT3BlblJlc3BvbnNlEiYKCkRpc3Bvc2VB",
            "bGwSBi5FbXB0eRoQLk9wZXJhdGlvblN0YXR1cxIjCgdEaXNwb3NlEgYuRW1w",
            "dHkaEC5PcGVyYXRpb25TdGF0dXNCEaoCDlNlcmlhbFBvcnRHcnBjYgZwcm90",
            "bzM="));
      // The empty FileDescriptor array means this file depends on no other descriptor files. In
      // the outer GeneratedClrTypeInfo, the two nulls mean there are no top-level enums and no
      // extensions. The inner array lists eleven message types. The library pairs these with the
      // messages in the descriptor data by position, so their order must match that data. Each
      // entry's name array must match that class's C# properties in field order; for example,
      // OpenSerialPortRequest maps to PortName, InactivityTimeout and ClientId. The four trailing
      // nulls per entry declare no oneofs, nested enums, extensions or nested messages.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SerialPortGrpc.OpenSerialPortRequest), global::SerialPortGrpc.OpenSerialPortRequest.Parser, new[]{ "PortName", "InactivityTimeout", "ClientId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SerialPortGrpc.CloseSerialPortRequest), global::SerialPortGrpc.CloseSerialPortRequest.Parser, new[]{ "ClientId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SerialPortGrpc.WriteRequest), global::SerialPortGrpc.WriteRequest.Parser, new[]{ "Data", "ClientId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SerialPortGrpc.Empty), global::SerialPortGrpc.Empty.Parser, new[]{ "ClientId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SerialPortGrpc.ListAvailableSerialPortsResponse), global::SerialPortGrpc.ListAvailableSerialPortsResponse.Parser, new[]{ "Ports" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SerialPortGrpc.ReadDataRequest), global::SerialPortGrpc.ReadDataRequest.Parser, new[]{ "Offset", "Count", "ClientId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SerialPortGrpc.ReadDataResponse), global::SerialPortGrpc.ReadDataResponse.Parser, new[]{ "Data", "ClientId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SerialPortGrpc.SetPortPropertiesRequest), global::SerialPortGrpc.SetPortPropertiesRequest.Parser, new[]{ "BaudRate", "DataBits", "DtrEnable", "Parity", "RtsEnable", "StopBits", "ReadTimeout", "WriteTimeout", "ClientId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SerialPortGrpc.PortPropertiesResponse), global::SerialPortGrpc.PortPropertiesResponse.Parser, new[]{ "BaudRate", "DataBits", "DtrEnable", "Parity", "RtsEnable", "StopBits", "ReadTimeout", "WriteTimeout", "ClientId" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SerialPortGrpc.IsOpenResponse), global::SerialPortGrpc.IsOpenResponse.Parser, new[]{ "IsOpen" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SerialPortGrpc.OperationStatus), global::SerialPortGrpc.OperationStatus.Parser, new[]{ "Status", "Error" }, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
