using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.Design;

namespace NationalInstruments.Gpib.Design
{
    /// <summary>
    /// Internal helper methods for executing IO mode commands.
    /// </summary>
    internal static class GpibIoModeCommandHelpers
    {
        /// <summary>
        /// Shared helper method for updating a command's IsChecked state.
        /// </summary>
        /// <typeparam name="T">The view model type.</typeparam>
        /// <param name="parameter">The command being queried.</param>
        /// <param name="selection">The current selection.</param>
        /// <param name="paramStateFunc">A function that takes a view model instance of T and returns
        /// whether the command should check that view model for checked state.</param>
        /// <returns>True, always.</returns>
        internal static bool OnCanSetIoModeHelper<T>(ICommandParameter parameter, IEnumerable<IViewModel> selection, Func<T, bool> paramStateFunc)
            where T : NodeViewModel
        {
            // Only checkable parameters have a checked state. Any other parameter is left as is,
            // and the command still reports that it can run.
            var checkableCommandParameter = parameter as ICheckableCommandParameter;
            if (checkableCommandParameter != null)
            {
                // Only view models of type T in the selection are passed on. Other selected items
                // have no effect on the checked state.
                checkableCommandParameter.IsChecked = CommandHelpers.GetCheckedState<T>(selection.OfType<T>(), paramStateFunc);
            }

            // Always true, so the selection support flags set on each command decide when it is
            // enabled.
            return true;
        }

        /// <summary>
        /// Shared helper for executing SetAsyncIo or SetSyncIo.
        /// </summary>
        /// <typeparam name="T">The view model type.</typeparam>
        /// <param name="selection">The current selection.</param>
        /// <param name="setterAction">A lambda that sets the AsyncIo property to either true or false.</param>
        internal static void SetIoModeHelper<T>(IEnumerable<IViewModel> selection, Action<T> setterAction)
            where T : NodeViewModel
        {
            // The selection is read into a list once, so the emptiness test, the transaction owner
            // and the loop all see the same items.
            List<T> vmsToExecute = selection.OfType<T>().ToList();
            if (vmsToExecute.Any())
            {
                // An empty selection opens no transaction. The one transaction comes from the
                // first node's manager and covers every selected node.
                using (var transaction = vmsToExecute.First().TransactionManager.BeginTransaction("Set Async IO", TransactionPurpose.Other))
                {
                    vmsToExecute.ForEach(setterAction);
                    // Commit runs only after the setter has returned for every node.
                    transaction.Commit();
                }
            }
        }
    }
}
