/*
 * Round-trips messages through NamedPipesStream, using a MemoryStream as the wire. Three objects
 * are written in turn, the stream is rewound and they are read back in the same order. The request
 * and response come back with their nested settings and their case-insensitive parameter keys,
 * while a class outside the types the stream accepts makes ReadData throw SerializationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Optima.PrintProxy.Contracts;
using Xunit;

public class NamedPipesStreamTests
{
    /// <summary>
    /// Marked serializable, so a failure to read it back can only come from the stream's own check
    /// on types.
    /// </summary>
    [Serializable]
    public sealed class OffTheList { public string Text; }

    [Fact]
    public void RequestAndResponseRoundTripAndForeignTypeIsRefused()
    {
        var wire = new MemoryStream();
        var stream = new NamedPipesStream(wire);

        // built as the ERP builds it: value maps keyed case-insensitively
        var values = new Dictionary<string, ParameterValue>(StringComparer.OrdinalIgnoreCase)
        {
            ["DATAOD"] = new ParameterValue { Kind = ParameterValue.ValueKind.DateTime, DateTimeValue = new DateTime(2024, 5, 1), TargetType = CrystalFieldValueType.Date },
        };
        stream.SendData(new CrystalExecuteRequest
        {
            Action = CrystalActionKind.Export,
            ParameterValues = values,
            Export = new CrystalExportSettings { Format = CrystalExportFormat.Pdf, DiskFileName = "out.pdf" },
            Device = new CrystalDeviceSettings { Landscape = true, Duplex = CrystalPrinterDuplex.Vertical },
        });
        stream.SendData(new CrystalExecuteResponse { Success = true, OutputFilePath = "out.pdf" });
        stream.SendData(new OffTheList { Text = "x" });
        // Writes and reads share one wire, so it must be rewound to the first message before
        // reading.
        wire.Position = 0;

        var request = Assert.IsType<CrystalExecuteRequest>(stream.ReadData());
        // Looked up in lower case after being stored as "DATAOD", so this passes only if the
        // dictionary's case-insensitive comparer survives the round trip.
        Assert.Equal(new DateTime(2024, 5, 1), request.ParameterValues["dataod"].DateTimeValue);
        Assert.Equal("out.pdf", request.Export.DiskFileName);
        Assert.Equal(CrystalPrinterDuplex.Vertical, request.Device.Duplex);
        Assert.Equal("out.pdf", Assert.IsType<CrystalExecuteResponse>(stream.ReadData()).OutputFilePath);
        // Writing this object succeeded above; it is refused only when read back.
        Assert.Throws<SerializationException>(() => stream.ReadData());
    }
}
