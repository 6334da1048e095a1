/*
 * Reads a version for each sub-capability of one network node, one sub-capability at a time, and
 * collects the results in order of completion. Initialize builds a table that maps each
 * sub-capability to an ordered list of version readers, then starts a chain: ReadCapability
 * dequeues a sub-capability and starts its current reader, and ReadLayout handles that reader's
 * VersionRead event and calls ReadCapability again. When a reader reports both LastLocation and
 * ContentVersion as zero and the list holds another reader, the same sub-capability is put back in
 * the queue and retried with that reader. The queue, the current reader and the reader index are
 * shared across the chain, so only one read is in flight at a time. VersionsRead is raised once
 * the queue is empty or cancellation is seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CapabilitiesModule;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Drives an event-chained sequence of version reads against a single node. Each call to Initialize
/// restarts the sequence with fresh reader instances and a fresh result list.
/// </summary>
internal class CapabilityVersionReader
{
    /// <summary>
    /// Node passed to every reader's ReadVersion call; fixed for the life of the instance.
    /// </summary>
    private readonly NetworkNode _node;
    /// <summary>
    /// Communication manager handed to each reader along with the node; this class never uses it
    /// directly.
    /// </summary>
    private readonly ICommunicationManager _commManager;
    /// <summary>
    /// Sub-capability to reader list table, rebuilt by Initialize. The list order is the order in
    /// which fallback readers are tried.
    /// </summary>
    private Dictionary<SubCapability, List<VersionReader>> _layout;
    /// <summary>
    /// Sub-capabilities still waiting to be read. RequeueSubCapabilityBeingRead replaces this queue
    /// with a new instance instead of changing it in place.
    /// </summary>
    private Queue<SubCapability> _subCapabilitiesToRead;
    /// <summary>
    /// Sub-capability whose read is in flight; ReadLayout uses it to find the reader list and to
    /// label the result.
    /// </summary>
    private SubCapability _subCapabilityBeingRead;
    /// <summary>
    /// Reader currently subscribed to ReadLayout. Its Version and Address are read after it raises
    /// VersionRead.
    /// </summary>
    private VersionReader _currentReader;
    /// <summary>
    /// Position in the current sub-capability's reader list. It starts at ConstantTable.aaw(2), is
    /// stepped on each fallback and is set back to that start before the next sub-capability is
    /// read.
    /// </summary>
    private int _readerIndex;

    /// <summary>
    /// Raised once per Initialize run, after all queued sub-capabilities are done or after
    /// cancellation has emptied the queue.
    /// </summary>
    internal event EventHandler<EventArgs> VersionsRead;

    /// <summary>
    /// Only stores its arguments and sets the starting reader index; no read starts until
    /// Initialize is called.
    /// </summary>
    internal CapabilityVersionReader(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
    {
        _node = node;
        _commManager = commManager;
        // Same start value that ReadLayout restores after each recorded result, so every
        // sub-capability begins with the same entry of its list.
        _readerIndex = ConstantTable.aaw(2);
        // The token is read through the property at every check. A token assigned later through
        // the setter therefore takes effect at the next check.
        Cancellation = cancellationToken;
    }

    /// <summary>
    /// Getter is private so the token can only be replaced from outside, not inspected.
    /// </summary>
    internal CancellationToken Cancellation { private get; set; }

    /// <summary>
    /// Results in the order each sub-capability finished. The list is replaced, not cleared, on
    /// each Initialize, so a reference taken earlier keeps the old run's results.
    /// </summary>
    internal List<VersionedSubCapability> VersionedCapabilities { get; private set; }

    /// <summary>
    /// Starts the run. With an empty list, VersionsRead is raised before this method returns, so
    /// handlers must be attached before the call. Each item must be a key in the layout, or
    /// ReadCapability throws KeyNotFoundException when it is dequeued.
    /// </summary>
    internal void Initialize(List<SubCapability> subCapabilities)
    {
        // A new table means new reader instances, so no subscription or read state carries over
        // from an earlier run.
        _layout = BuildCapabilityLayout();
        // Must exist before the first result arrives, because AddToSubCapabilitiesVersions adds to
        // it without a null check.
        VersionedCapabilities = new List<VersionedSubCapability>();
        // Copies the caller's list, so later changes to that list do not affect the run; a null
        // list makes the Queue constructor throw.
        _subCapabilitiesToRead = new Queue<SubCapability>(subCapabilities);
        // Kicks off the first step of the chain; later steps are started from ReadLayout.
        ReadCapability();
    }

    /// <summary>
    /// One step of the chain. It either ends the run or starts exactly one reader, and it never
    /// waits for that reader to finish.
    /// </summary>
    private void ReadCapability()
    {
        // Checked before starting a new read, so a cancelled run stops without contacting the node
        // again.
        if (Cancellation.IsCancellationRequested)
        {
            // Dropping the pending items ends the run. Results already collected stay in
            // VersionedCapabilities.
            _subCapabilitiesToRead.Clear();
            OnSubCapabilitiesVersionsRead();
            return;
        }

        // Normal end of the run: every queued sub-capability has produced a result.
        if (!_subCapabilitiesToRead.Any())
        {
            OnSubCapabilitiesVersionsRead();
            return;
        }

        // The sub-capability is now out of the queue; it returns only if
        // RequeueSubCapabilityBeingRead puts it back.
        _subCapabilityBeingRead = _subCapabilitiesToRead.Dequeue();
        // Picks the reader at _readerIndex from this sub-capability's list. An unknown key throws
        // KeyNotFoundException, and an index outside the list throws ArgumentOutOfRangeException.
        _currentReader = _layout[_subCapabilityBeingRead][_readerIndex];
        // Subscribe before starting the read so that a reader which raises VersionRead during
        // ReadVersion is still caught.
        _currentReader.VersionRead += ReadLayout;
        // Starts the read; the chain continues only when the reader raises VersionRead and
        // ReadLayout runs.
        _currentReader.ReadVersion(_node, _commManager, Cancellation);
    }

    /// <summary>
    /// Completion handler for the current reader. It decides between retrying the same
    /// sub-capability with the next reader and recording the result, then moves the chain on.
    /// </summary>
    private void ReadLayout(object sender, EventArgs eventArgs)
    {
        // Unsubscribe first. The reader instance stays in the table, and a later use of it in this
        // run would otherwise call this handler twice.
        _currentReader.VersionRead -= ReadLayout;

        // A cancel that arrives while a read is in flight drops that read's result as well as the
        // rest of the queue.
        if (Cancellation.IsCancellationRequested)
        {
            _subCapabilitiesToRead.Clear();
            OnSubCapabilitiesVersionsRead();
            return;
        }

        // Both fields at zero is the signal to try the next reader in the list. If either field is
        // non-zero, the result is recorded as it is.
        if (_currentReader.Version.LastLocation == 0 && _currentReader.Version.ContentVersion == 0)
        {
            // Moves to the next entry of the current sub-capability's reader list.
            UpdateReaderIndex();

            // Retry only while the stepped index is still inside the list. When the list is
            // exhausted, control falls through and the last reader's zero result is recorded
            // anyway, so every finished sub-capability yields exactly one entry.
            if (_readerIndex < _layout[_subCapabilityBeingRead].Count)
            {
                // The sub-capability was already dequeued, so it has to be put back for
                // ReadCapability to pick it up with the new index. _readerIndex is deliberately
                // not reset on this path.
                RequeueSubCapabilityBeingRead();
                ReadCapability();
                return;
            }
        }

        // Restore the start index before the next sub-capability; otherwise it would begin at a
        // fallback position of its own list.
        _readerIndex = ConstantTable.aaw(2);
        // Must run before ReadCapability, which overwrites _currentReader and
        // _subCapabilityBeingRead with the next sub-capability.
        AddToSubCapabilitiesVersions();
        ReadCapability();
    }

    /// <summary>
    /// Steps by ConstantTable.aaw(5); the result is checked against the list's Count in ReadLayout.
    /// </summary>
    private void UpdateReaderIndex()
    {
        _readerIndex += ConstantTable.aaw(5);
    }

    /// <summary>
    /// Records the finished sub-capability with the reader's Address as MemoryBankId, so a fallback
    /// result carries the address of the reader that produced it.
    /// </summary>
    private void AddToSubCapabilitiesVersions()
    {
        VersionedCapabilities.Add(
            new VersionedSubCapability()
            {
                SubCapability = _subCapabilityBeingRead,
                MemoryBankId = _currentReader.Address,
                Version = _currentReader.Version
            });
    }

    /// <summary>
    /// Queue offers no insert, so the pending items are copied out, the current sub-capability is
    /// inserted and a new queue is built.
    /// </summary>
    private void RequeueSubCapabilityBeingRead()
    {
        // ToList keeps the queue's dequeue order, so list position matches queue position.
        var pendingSubCapabilities = _subCapabilitiesToRead.ToList();
        // Inserting at index ConstantTable.aaw(2) decides how soon the retry runs relative to the
        // other pending items. List.Insert throws ArgumentOutOfRangeException if that index is
        // greater than the pending count.
        pendingSubCapabilities.Insert(ConstantTable.aaw(2), _subCapabilityBeingRead);
        // The replacement queue takes over from here; the old queue instance is no longer
        // referenced by this class.
        _subCapabilitiesToRead = new Queue<SubCapability>(pendingSubCapabilities);
    }

    /// <summary>
    /// Used on both the normal end and the cancelled end, so a subscriber cannot tell from the
    /// event alone which one happened; checking the token tells them apart.
    /// </summary>
    private void OnSubCapabilitiesVersionsRead()
    {
        // Raising an event with no subscribers would throw NullReferenceException, so the run ends
        // silently instead.
        if (VersionsRead == null)
        {
            return;
        }

        VersionsRead(this, new EventArgs());
    }

    /// <summary>
    /// Maps each sub-capability value to the readers that fetch its version. Most keys map to a
    /// single reader, so a zero result for them is recorded at once. The aaw(70) key has two
    /// readers and the aaw(21) key has three, which gives those sub-capabilities fallback retries.
    /// Keys must be unique, because the collection initializer calls Add, which throws
    /// ArgumentException on a duplicate key.
    /// </summary>
    private Dictionary<SubCapability, List<VersionReader>> BuildCapabilityLayout()
    {
        // Each reader is constructed with two ConstantTable values. AddToSubCapabilitiesVersions
        // later reports the reader's Address property as the memory bank id. Entries differ in
        // reader type: aaw(72) uses SingleBankReader and aaw(71) uses CapabilityVersionReader2,
        // and the rest use MemoryBankReader2.
        var layout = new Dictionary<SubCapability, List<VersionReader>>()
            {
                {(SubCapability)ConstantTable.aaw(45), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(5))}},
                {(SubCapability)ConstantTable.aaw(30), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(14))}},
                {(SubCapability)ConstantTable.aaw(70), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(14)),
                    new MemoryBankReader2(ConstantTable.aaw(41), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(28), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(10))}},
                {(SubCapability)ConstantTable.aaw(29), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(10))}},
                {(SubCapability)ConstantTable.aaw(50), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(7))}},
                {(SubCapability)ConstantTable.aaw(32), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(31))}},
                {(SubCapability)ConstantTable.aaw(52), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(6))}},
                {(SubCapability)ConstantTable.aaw(47), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(44))}},
                {(SubCapability)ConstantTable.aaw(38), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(15))}},
                {(SubCapability)ConstantTable.aaw(36), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(11))}},
                {(SubCapability)ConstantTable.aaw(34), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(12))}},
                {(SubCapability)ConstantTable.aaw(40), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(46))}},
                {(SubCapability)ConstantTable.aaw(41), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(48))}},
                {(SubCapability)ConstantTable.aaw(39), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(45))}},
                {(SubCapability)ConstantTable.aaw(49), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(51))}},
                {(SubCapability)ConstantTable.aaw(54), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(82))}},
                {(SubCapability)ConstantTable.aaw(55), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(53))}},
                {(SubCapability)ConstantTable.aaw(69), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(35))}},
                {(SubCapability)ConstantTable.aaw(43), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(84))}},
                {(SubCapability)ConstantTable.aaw(16), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(85))}},
                {(SubCapability)ConstantTable.aaw(17), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(63))}},
                {(SubCapability)ConstantTable.aaw(23), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(25))}},
                {(SubCapability)ConstantTable.aaw(24), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(137), ConstantTable.aaw(14))}},
                {(SubCapability)ConstantTable.aaw(56), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(137), ConstantTable.aaw(10))}},
                {(SubCapability)ConstantTable.aaw(57), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(137), ConstantTable.aaw(10))}},
                {(SubCapability)ConstantTable.aaw(72), new List<VersionReader>{ new SingleBankReader(ConstantTable.aaw(137), ConstantTable.aaw(7))}},
                {(SubCapability)ConstantTable.aaw(59), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(137), ConstantTable.aaw(6))}},
                {(SubCapability)ConstantTable.aaw(58), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(137), ConstantTable.aaw(80))}},
                {(SubCapability)ConstantTable.aaw(60), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(137), ConstantTable.aaw(12))}},
                {(SubCapability)ConstantTable.aaw(61), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(138), ConstantTable.aaw(14))}},
                {(SubCapability)ConstantTable.aaw(65), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(138), ConstantTable.aaw(14))}},
                {(SubCapability)ConstantTable.aaw(67), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(139), ConstantTable.aaw(31))}},
                {(SubCapability)ConstantTable.aaw(27), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(139), ConstantTable.aaw(31))}},
                {(SubCapability)ConstantTable.aaw(62), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(139), ConstantTable.aaw(4))}},
                {(SubCapability)ConstantTable.aaw(22), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(139), ConstantTable.aaw(11))}},
                {(SubCapability)ConstantTable.aaw(20), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(139), ConstantTable.aaw(12))}},
                {(SubCapability)ConstantTable.aaw(51), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(39), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(5), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(54), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(0), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(55), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(14), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(69), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(10), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(33), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(7), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(43), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(31), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(17), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(6), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(103), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(44), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(126), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(80), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(9), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(15), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(192), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(12), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(1), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(46), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(1), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(48), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(110), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(53), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(113), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(82), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(16), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(33), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(70))}},
                {(SubCapability)ConstantTable.aaw(35), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(178), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(37), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(193), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(83), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(5), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(84), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(121), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(85), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(123), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(101), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(44))}},
                {(SubCapability)ConstantTable.aaw(105), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(6))}},
                {(SubCapability)ConstantTable.aaw(77), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(146), ConstantTable.aaw(7))}},
                {(SubCapability)ConstantTable.aaw(63), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(36), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(64), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(139), ConstantTable.aaw(31))}},
                {(SubCapability)ConstantTable.aaw(66), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(68))}},
                {(SubCapability)ConstantTable.aaw(25), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(19), ConstantTable.aaw(21))}},
                {(SubCapability)ConstantTable.aaw(68), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(49), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(21), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(18), ConstantTable.aaw(2)),
                    new MemoryBankReader2(ConstantTable.aaw(139), ConstantTable.aaw(31)),
                    new MemoryBankReader2(ConstantTable.aaw(139), ConstantTable.aaw(57))}},
                {(SubCapability)ConstantTable.aaw(73), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(97), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(74), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(175), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(75), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(127), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(18), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(125), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(92), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(56), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(94), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(180), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(86), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(181), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(87), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(182), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(88), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(183), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(11), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(194), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(89), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(14))}},
                {(SubCapability)ConstantTable.aaw(103), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(10))}},
                {(SubCapability)ConstantTable.aaw(107), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(145), ConstantTable.aaw(14))}},
                {(SubCapability)ConstantTable.aaw(1), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(7))}},
                {(SubCapability)ConstantTable.aaw(110), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(4))}},
                {(SubCapability)ConstantTable.aaw(9), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(144), ConstantTable.aaw(14))}},
                {(SubCapability)ConstantTable.aaw(26), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(145), ConstantTable.aaw(7))}},
                {(SubCapability)ConstantTable.aaw(112), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(195), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(113), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(195), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(42), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(146), ConstantTable.aaw(14))}},
                {(SubCapability)ConstantTable.aaw(78), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(147), ConstantTable.aaw(46))}},
                {(SubCapability)ConstantTable.aaw(118), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(146), ConstantTable.aaw(10))}},
                {(SubCapability)ConstantTable.aaw(79), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(146), ConstantTable.aaw(31))}},
                {(SubCapability)ConstantTable.aaw(121), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(148), ConstantTable.aaw(10))}},
                {(SubCapability)ConstantTable.aaw(123), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(147), ConstantTable.aaw(48))}},
                {(SubCapability)ConstantTable.aaw(125), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(147), ConstantTable.aaw(45))}},
                {(SubCapability)ConstantTable.aaw(81), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(138), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(127), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(196), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(19), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(197), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(91), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(198), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(128), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(199), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(129), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(200), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(90), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(139), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(98), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(184), ConstantTable.aaw(2))}},
                {(SubCapability)ConstantTable.aaw(71), new List<VersionReader>{ new CapabilityVersionReader2()}},
                {(SubCapability)ConstantTable.aaw(76), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(14))}},
                {(SubCapability)ConstantTable.aaw(126), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(10))}},
                {(SubCapability)ConstantTable.aaw(93), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(11))}},
                {(SubCapability)ConstantTable.aaw(95), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(15))}},
                {(SubCapability)ConstantTable.aaw(96), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(80))}},
                {(SubCapability)ConstantTable.aaw(97), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(143), ConstantTable.aaw(12))}},
                {(SubCapability)ConstantTable.aaw(99), new List<VersionReader>{ new MemoryBankReader2(ConstantTable.aaw(135), ConstantTable.aaw(2))}}
            };
        // Returned new on each call, so every Initialize run works with reader instances no other
        // run has touched.
        return layout;
    }
}
