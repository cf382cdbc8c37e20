// Stand-in for LabVIEW NXG's SDK (the host), written from the plug-in's own calls.
using System;
using System.Collections.Generic;
using NationalInstruments.Core;

namespace NationalInstruments.Core
{
    /// <summary>Why a transaction is made.</summary>
    public enum TransactionPurpose
    {
        /// <summary>A user's edit.</summary>
        User,

        /// <summary>Any other change.</summary>
        Other,
    }
}

namespace NationalInstruments.SourceModel
{
    /// <summary>One change of a model property.</summary>
    public sealed record TransactionItem(Element Element, string PropertyName, object OldValue, object NewValue);

    /// <summary>Groups the changes of a document into transactions; a transaction begun inside another joins it.</summary>
    public sealed class TransactionManager
    {
        private readonly List<Transaction> _committed = new List<Transaction>();
        private Transaction _open;

        /// <summary>Gets the committed transactions, oldest first.</summary>
        public IReadOnlyList<Transaction> CommittedTransactions => _committed;

        /// <summary>Begins a transaction.</summary>
        public Transaction BeginTransaction(string name, TransactionPurpose purpose)
        {
            var transaction = new Transaction(this, _open);
            _open ??= transaction;
            return transaction;
        }

        internal void Record(TransactionItem item) => _open?.Items.Add(item);

        internal void Commit(Transaction transaction) => _committed.Add(transaction);

        internal void Close(Transaction transaction)
        {
            if (_open == transaction)
            {
                _open = null;
            }
        }
    }

    /// <summary>A group of changes that are committed together.</summary>
    public sealed class Transaction : IDisposable
    {
        private readonly TransactionManager _manager;
        private readonly Transaction _outer;

        internal Transaction(TransactionManager manager, Transaction outer)
        {
            _manager = manager;
            _outer = outer;
        }

        /// <summary>Gets the changes of the transaction.</summary>
        public List<TransactionItem> Items { get; } = new List<TransactionItem>();

        /// <summary>Commits the transaction; one begun inside another is committed with it.</summary>
        public void Commit()
        {
            if (_outer == null)
            {
                _manager.Commit(this);
            }
        }

        /// <inheritdoc />
        public void Dispose() => _manager.Close(this);
    }
}
