namespace CommLayer
{
    /// <summary>
    /// Receives the transaction id a request was given, before the request is sent.
    /// </summary>
    public delegate void TransactionIdCallback(int transactionId);
}
