/*
 * Runs traceability operations on a network node through a TraceabilityFacade and turns the
 * facade's raw data into form records. StartSession records the session parameters in fields,
 * creates a fresh facade and waits for its SessionStarted event. When verification is requested,
 * that handler sends a second VerifySession request with the same stored fields and reports only
 * the verification result. ReadTraceabilityLog is a separate one-shot path that forwards the
 * facade's log-read event. FormData rebuilds typed records from whatever data the current facade
 * holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using FeaturesHandler;
using NetworkLayout;
using Traceability;
using Utility;

// ReSharper disable once CheckNamespace
internal class TraceabilitySessionController : TraceabilitySessionBase
{
    // ReSharper disable once UnusedMember.Local
    private const string EXPERT_PREFIX = "e";

    /// <summary>
    /// Replaced by every StartSession or ReadTraceabilityLog call, so FormData reflects the facade
    /// created by the most recent of those calls.
    /// </summary>
    private TraceabilityFacade _facade;
    private long _userId;
    private int _programmerType;
    private int _interfaceType;
    private SimpleVersion _programmerVersion;
    /// <summary>
    /// Set once per StartSession and reused by VerifySession, so both requests carry the same
    /// session time.
    /// </summary>
    private int _timeStamp;
    private NetworkNode _node;
    private bool _reversedSearch;
    private bool _verifySessionData;

    /// <summary>
    /// Not cached: each read converts the facade's current data again and returns a new object.
    /// </summary>
    internal override TraceabilityFormData FormData
    {
        get
        {
            return this.ConvertToFormData(_facade.TraceabilityData);
        }
    }

    internal override void StartSession(
        ICommunicationManager commManager, 
        NetworkNode node, 
        TraceabilityProgrammerType programmerType,
        TraceabilityInterfaceType interfaceType, 
        SimpleVersion programmerVersion,
        string orderString,
        bool verifySessionData)
    {
        _verifySessionData = verifySessionData;
        _programmerType = (int)programmerType;
        _interfaceType = (int)interfaceType;
        _programmerVersion = programmerVersion;
        // The order text is packed into one numeric user id here; ConvertToFormData reverses this
        // with OrderIdHelper's split methods.
        _userId = this.ParseUserId(orderString);

        _timeStamp = (int)OrderIdHelper.ToTimestampMinutes(System.DateTime.Now);
        _node = node;
        // Only used if verification runs; it is passed to VerifySession.
        _reversedSearch = this.IsReversedSearch(programmerType);

        this._facade = new TraceabilityFacade(commManager);
        // The handler is attached before the request is sent, so a completion raised during
        // StartSession is not missed.
        _facade.SessionStarted += this.OnSessionStarted;
        _facade.StartSession(_programmerType, _interfaceType, _userId, _programmerVersion, _timeStamp, _node);
    }

    internal override void ReadTraceabilityLog(ICommunicationManager commManager, NetworkNode node)
    {
        this._facade = new TraceabilityFacade(commManager);

        _facade.TraceabilityLogRead += this.OnTraceabilityLogRead;
        _facade.ReadTraceabilityLog(node);
    }

    // ReSharper disable once InconsistentNaming
    private void OnSessionStarted(
        object sender, TraceabilityEventArgs traceabilityEventArgs)
    {
        // Each handler detaches itself on its first call, which makes every facade event a
        // one-shot callback.
        _facade.SessionStarted -= this.OnSessionStarted;

        // With verification on, the Success value of the start event is dropped and the session is
        // reported as SessionCheck with the verification's Success instead.
        if (_verifySessionData)
        {
            this.VerifySession();
            return;
        }

        this.RaiseSessionStarted(TraceabilitySessionMode.New, traceabilityEventArgs.Success);
    }

    private void OnTraceabilityLogRead(
        object sender, TraceabilityEventArgs traceabilityEventArgs)
    {
        _facade.TraceabilityLogRead -= this.OnTraceabilityLogRead;
        this.RaiseLogRead(traceabilityEventArgs);
    }

    private void VerifySession()
    {
        _facade.SessionDataVerified += this.OnSessionDataVerified;
        _facade.VerifySession(_programmerType, _interfaceType, _userId, _programmerVersion, _timeStamp, _node, _reversedSearch);
    }

    private void OnSessionDataVerified(object sender, TraceabilityEventArgs traceabilityEventArgs)
    {
        _facade.SessionDataVerified -= this.OnSessionDataVerified;
        this.RaiseSessionStarted(TraceabilitySessionMode.SessionCheck, traceabilityEventArgs.Success);
    }

    /// <summary>
    /// Each record is classified in a fixed order. A zero session timestamp makes it empty.
    /// Otherwise a zero programmer id makes it unknown. Anything else is a fully decoded known
    /// record.
    /// </summary>
    private TraceabilityFormData ConvertToFormData(TraceabilityData data)
    {
        var result = new TraceabilityFormData();

        result.SessionCount = data.SessionCount;
        // Copied without conversion, unlike known records, whose timestamps go through
        // FromTimestampMinutes.
        result.LastUnknownConfigurationTimeStamp = data.InternalTimeCode;

        foreach (var record in data.TraceabilityRecords)
        {
            TraceabilityFormRecord item;

            // Session Identifier = 0, nova sesja
            if (record.SessionTimeStamp == 0)
            {
                item = new TraceabilityEmptyRecord();
            }
            // Programer = 0, błąd programisty
            else if (record.ProgrammerId == 0)
            {
                var unknownItem = new TraceabilityUnknownRecord();

                // ProgrammerId is 0 on this branch, so this always yields the enum value cast from
                // 0.
                unknownItem.ProgrammerType = this.ToProgrammerType(record.ProgrammerId);
                unknownItem.InterfaceType = this.ToInterfaceType(record.InterfaceId);
                unknownItem.UnknownConfigurationTimeStamp = record.SessionTimeStamp;
                item = unknownItem;
            }
            else
            {
                // Reszta są to normalny wpis
                var knownItem = new TraceabilityKnownRecord();

                knownItem.ProgrammerType = this.ToProgrammerType(record.ProgrammerId);
                knownItem.InterfaceType = this.ToInterfaceType(record.InterfaceId);

                OrderInformation order;

                if (OrderIdHelper.IsAlphabeticUserId(record.UserId))
                {
                    var orderId = OrderIdHelper.SplitAlphabeticUserId(record.UserId, out string alphabeticPrefix);
                    order = this.CreateAlphabeticOrderInformation(orderId, alphabeticPrefix);
                }
                else
                {
                    // A numeric user id unpacks into the base order id, an index and a flag.
                    OrderIdHelper.SplitUserId(record.UserId, out long orderId, out int orderIndex, out bool orderFlag);
                    order = new RegularOrderInformation(orderId, orderIndex, orderFlag);
                }

                knownItem.OrderInformation = order;

                knownItem.ProgrammerVersionNumber = new SimpleVersion
                    (record.ProgrammerVersionMajor, record.ProgrammerVersionMinor,
                        record.ProgrammerVersionMicro, record.ProgrammerVersionUpdate);

                knownItem.SessionTimeStamp = OrderIdHelper.FromTimestampMinutes(record.SessionTimeStamp);
                item = knownItem;
            }

            result.TraceabilityRecords.Add(item);
        }

        // Only trailing empty records are trimmed; empty ones between real records stay. [Known,
        // Empty, Known, Empty, Empty] becomes [Known, Empty, Known], and a list of only empty
        // records becomes empty.
        while (result.TraceabilityRecords.Any() 
            && result.TraceabilityRecords.Last() is TraceabilityEmptyRecord)
        {
            result.TraceabilityRecords.Remove(result.TraceabilityRecords.Last());
        }

        return result;
    }

    private AlphabeticOrderInformation CreateAlphabeticOrderInformation(long orderId, string alphabeticPrefix)
    {
        // A prefix equal to this resource string gives the Expert subtype; any other prefix gives
        // a plain alphabetic order.
        if (alphabeticPrefix == StringResources.GetString(38873))
        {
            return new ExpertOrderInformation(orderId, alphabeticPrefix);
        }

        return new AlphabeticOrderInformation(orderId, alphabeticPrefix);
    }

    private TraceabilityProgrammerType ToProgrammerType(int programmerId)
    {
        // Ids 0, 1 and 2 are cast directly; any other id, negative ones included, maps to Unknown
        // (3 becomes Unknown).
        if (programmerId < 0 || programmerId > 2)
        {
            return TraceabilityProgrammerType.Unknown;
        }

        return (TraceabilityProgrammerType)programmerId;
    }

    private TraceabilityInterfaceType ToInterfaceType(int interfaceId)
    {
        if (interfaceId < 0 || interfaceId > 2)
        {
            return TraceabilityInterfaceType.Unknown;
        }

        return (TraceabilityInterfaceType)interfaceId;
    }

    private long ParseUserId(string orderString)
    {
        long orderId;

        // A prefixed order string keeps its prefix inside the composed id; an unprefixed one is
        // split into a base id and an index before composing.
        if (OrderIdHelper.TryExtractPrefix(orderString, out string alphaPrefix))
        {
            long orderDigits = OrderIdHelper.ParseDigitsToInt(orderString);
            orderId = OrderIdHelper.ComposeAlphabeticUserId(orderDigits, alphaPrefix);
        }
        else
        {
            OrderIdHelper.ParseOrderId(orderString, out long baseOrderId, out int orderIndex);
            orderId = OrderIdHelper.ComposeUserId(baseOrderId, orderIndex);
        }

        return orderId;
    }

    private bool IsReversedSearch(TraceabilityProgrammerType programmerType)
    {
        // Technologist is the only type that searches forward; every other type, Unknown included,
        // gets a reversed search.
        return programmerType != TraceabilityProgrammerType.Technologist;
    }
}
