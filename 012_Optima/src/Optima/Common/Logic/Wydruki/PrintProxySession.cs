/*
 * Wraps one client connection to the print helper's named pipe and exposes each helper operation
 * as a blocking request/reply call. Every public call sends one request object through
 * NamedPipesStream and then reads exactly one reply, so calls on one session must not overlap.
 * ReadTyped checks each reply and turns error replies and mismatched types into exceptions.
 * Dispose sends a close message and releases the pipe.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using Optima.PrintProxy.Contracts;

namespace Optima.Common.Logic.Wydruki
{
/// <summary>
/// One named-pipe connection to the out-of-process print helper.
/// </summary>
public sealed class PrintProxySession : IDisposable
{
private NamedPipeClientStream pipeStream;
private NamedPipesStream session;

private PrintProxySession(NamedPipeClientStream pipe)
{
pipeStream = pipe;
session = new NamedPipesStream(pipe);
}

internal static PrintProxySession Connect(string pipeName, TimeSpan timeout)
{
var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut);

try
{
// The timeout is truncated to whole milliseconds. If connecting fails, the pipe is disposed before
// the exception is rethrown, so the stream is not left open.
pipe.Connect((int)timeout.TotalMilliseconds);
}
catch
{
pipe.Dispose();
throw;
}

return new PrintProxySession(pipe);
}

public CrystalInitResponse Init(byte[] rptBytes, CrystalCredentials credentials)
{
session.SendData(new CrystalInitRequest {
Engine = PrintEngine.Crystal,
RptBytes = rptBytes,
Credentials = credentials
});
return ReadTyped<CrystalInitResponse>();
}

public CrystalIntrospectResponse Introspect(CrystalIntrospectKind kinds)
{
session.SendData(new CrystalIntrospectRequest { Kind = kinds });
return ReadTyped<CrystalIntrospectResponse>();
}

public CrystalIntrospectResponse Introspect(
CrystalIntrospectKind kinds,
Dictionary<string, ParameterValue> parameterValues,
Dictionary<string, FormulaValue> formulaValues)
{
session.SendData(new CrystalIntrospectRequest {
Kind = kinds,
ParameterValues = parameterValues,
FormulaValues = formulaValues
});
return ReadTyped<CrystalIntrospectResponse>();
}

public CrystalSetSqlResponse SetSqlQueryString(string sql)
{
session.SendData(new CrystalSetSqlRequest { SqlQueryString = sql });
return ReadTyped<CrystalSetSqlResponse>();
}

public CrystalExecuteResponse Execute(CrystalExecuteRequest request)
{
session.SendData(request);
return ReadTyped<CrystalExecuteResponse>();
}

public GenRapInitResponse GenRapInit(GenRapInitRequest request)
{
session.SendData(request);
return ReadTyped<GenRapInitResponse>();
}

public GenRapExecuteResponse GenRapExecute(GenRapExecuteRequest request)
{
session.SendData(request);
return ReadTyped<GenRapExecuteResponse>();
}

public void Dispose()
{
if (session != null)
{
// Closing is best-effort and a send failure is ignored. Nulling the fields makes a second Dispose
// a no-op, while any later request call fails on the null session.
try { session.SendData(new CloseRequest()); } catch { }
session = null;
}

if (pipeStream != null)
{
try { pipeStream.Dispose(); } catch { }
pipeStream = null;
}
}

/// <summary>
/// Example: an ErrorResponse with Message "Bad file" and an empty Detail becomes "OptimaPrintProxy
/// error: Bad file". Any other wrong type, or null, produces a message naming the received and
/// expected types.
/// </summary>
private T ReadTyped<T>() where T : class
{
object response = session.ReadData();
T typed = response as T;
if (typed != null)
return typed;

ErrorResponse err = response as ErrorResponse;
if (err != null)
throw new InvalidOperationException("OptimaPrintProxy error: " + err.Message
+ (string.IsNullOrEmpty(err.Detail) ? "" : " (" + err.Detail + ")"));

throw new InvalidOperationException("OptimaPrintProxy returned unexpected message: "
+ (response == null ? "null" : response.GetType().FullName) + ", expected " + typeof(T).FullName);
}
}
}
