/*
 * Checks the exceptions ExceptionFactory builds from a code and a parameter dictionary, from a
 * FaultException, or from a code, data and reason. Messages are built from the parameters when
 * Message is read, so a missing parameter surfaces only at that point.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Galtarix.Eclipse.CommonException;
using Xunit;

public class ExceptionFactoryTests
{
    [Fact]
    public void IncompatibleServerIsRecognisedByTheClientWithBothVersions()
    {
        // The server throws this on connect; the client rebuilds it from the fault's code and detail.
        var server = ExceptionFactory.CreateException(GeneralExceptionEnum.IncompatibleVersions, new Dictionary<GeneralExceptionParamEnum, object>
            { { GeneralExceptionParamEnum.ClientVersion, "3.3.1" }, { GeneralExceptionParamEnum.ServerVersion, "3.4.0" } });
        // The client passes the server exception's ErrorCode and Data back in, so the parameters
        // travel as Data. IncompatibleVersions comes back as the connection code
        // EXPRESSSERVER_NOT_COMPATIBLE.
        var client = ExceptionFactory.CreateException(server.ErrorCode, server.Data, "fault reason");

        Assert.Equal((int)ConnectionExceptionEnum.EXPRESSSERVER_NOT_COMPATIBLE, client.ErrorCode);
        Assert.Contains("The server version is <3.4.0>, and Thick Client version is <3.3.1>.", client.Message);
    }

    [Fact]
    public void FaultWithACodeAndNoDetailGivesTheCodesException()
    {
        // The fault code's name is the numeric error code written as text.
        var fault = new FaultException(new FaultReason("in use"), new FaultCode(((int)BatchExceptionEnum.Batch_BatchInUse).ToString()));

        Assert.Equal((int)BatchExceptionEnum.Batch_BatchInUse, ExceptionFactory.CreateException(fault).ErrorCode);
    }

    [Fact]
    public void InvalidBatchNameMessageNamesTheBatchAndTheCharacter()
    {
        var ex = ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchNameContainsInvalidCharacters, new Dictionary<BatchExceptionParamEnum, object>
            { { BatchExceptionParamEnum.BatchName, "A|B" }, { BatchExceptionParamEnum.InvalidChar, '|' } });

        Assert.Equal("The batch name <A|B> contains one or more invalid characters. The following characters are not allowed: |", ex.Message);
    }

    [Fact]
    public void CodeZeroFromAFaultCarriesTheFaultReason()
    {
        // With code 0, the message is the fault reason, and the data passed in is not used in it.
        var ex = ExceptionFactory.CreateException(0, new Dictionary<string, object> { { "BatchName", "B" } }, "Server is shutting down");

        Assert.Equal(0, ex.ErrorCode);
        Assert.Equal("Server is shutting down", ex.Message);
    }

    [Fact]
    public void CodeWithoutMapEntryGivesAnEmptyMessage()
    {
        // A code with no message entry gives an empty string rather than an exception.
        Assert.Equal(string.Empty, ExceptionFactory.CreateException(BatchExceptionEnum.CantCreateValidBatchName).Message);
    }

    [Fact]
    public void MissingParameterFailsWhenTheMessageIsBuilt()
    {
        var ex = ExceptionFactory.CreateException(BatchExceptionEnum.Bacth_DoesNotExist);

        // Creating the exception succeeds; only reading Message throws, because the expected
        // parameter was never supplied.
        Assert.Throws<NullReferenceException>(() => ex.Message);
    }

    [Fact]
    public void OnlyConnectionCodesAreTreatedAsConnectionErrors()
    {
        // IsConnectionExceptionErrorCode is an extension method on the int code.
        Assert.True(((int)ConnectionExceptionEnum.SERVICE_NOT_AVAILABLE).IsConnectionExceptionErrorCode());
        Assert.False(((int)BatchExceptionEnum.Batch_BatchInUse).IsConnectionExceptionErrorCode());
    }
}
