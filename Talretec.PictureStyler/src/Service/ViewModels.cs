/*
 * Keeps one shared, observable list of view models that mirrors the transaction's document list,
 * matching each view model to its document by reference. Init adds a view model for each document
 * that lacks one and removes those whose document is gone. Current returns the view model of the
 * transaction's current document.
 */
using System;
using System.Collections.ObjectModel;

using Talretec.Util;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
    internal sealed class ViewModels : IDisposable
    {
        public static ViewModels Instance
        {
            get
            {
                return instance;
            }
        }

        private static readonly ViewModels instance = new ViewModels();

        public ObservableCollection<ViewModel> Collection
        {
            get
            {
                return collection;
            }
        }

        /// <summary>
        /// Returns null when there is no current document or when no view model wraps it.
        /// </summary>
        public ViewModel Current
        {
            get
            {
                if (null == DataLogic.Transaction.Instance.CurDoc)
                {
                    return null;
                }
                ViewModel model = Find(DataLogic.Transaction.Instance.CurDoc);
                return model;
            }
        }

        private ObservableCollection<ViewModel> collection = new ObservableCollection<ViewModel>();

        private ViewModels()
        {
            Init();
        }

        public void Dispose()
        {
            foreach (ViewModel viewModel in Collection)
            {
                viewModel.Dispose();
            }
            Collection.Clear();
        }

        public void Init()
        {
            foreach (Model.Doc doc in DataLogic.Transaction.Instance.Docs.Collection)
            {
                ViewModel viewModel = Find(doc);
                if (null == viewModel)
                    Collection.Add(ViewModel.Create(doc));
            }

            // Indices are collected first because the collection can't change while it is
            // enumerated. They are then removed from the highest down, so earlier removals don't
            // shift the pending ones; for example, indices 1 and 3 are removed as 3, then 1.
            List<int> removeIndexList = List<int>.Create();

            int index = 0;
            foreach (ViewModel viewModel in Collection)
            {
                if (-1 == DataLogic.Transaction.Instance.Docs.Collection.IndexOf(viewModel.Doc))
                {
                    removeIndexList.Add(index);
                }
                index++;
            }
            for (int i = removeIndexList.Count; 0 < i; i--)
            {
                Collection.RemoveAt(removeIndexList[i - 1]);
            }
        }

        /// <summary>
        /// Does a linear search comparing by reference, so an equal but distinct document object is
        /// not found.
        /// </summary>
        public ViewModel Find(Model.Doc doc)
        {
            foreach (ViewModel viewModel in Collection)
            {
                if (Object.ReferenceEquals(viewModel.Doc, doc))
                {
                    return viewModel;
                }
            }
            return null;
        }
    }
}
