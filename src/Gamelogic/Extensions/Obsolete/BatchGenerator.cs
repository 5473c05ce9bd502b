using Gamelogic.Extensions;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Gamelogic.Extensions.Obsolete
{
	#region BatchGenerator class

	/// <summary>
	/// A batch generator is a generator is used to generate batches. This
	/// generator returns the set of all elements currently stored in its "set", a list of type
	/// T.
	/// </summary>
	[Obsolete("Use the static functions in Gamelogic.Generators.Generator instead.")]
	[Version(1, 2, 0)]
	public class BatchGenerator<T> : IGenerator, IGenerator<IEnumerable<T>>
	{
		#region Public Properties
		//--------Public--------
		/// <summary>
		/// The elements of the batch that is returned.
		/// </summary>
		public List<T> batchTemplate;
		//--------Public--------
		#endregion

		#region Constructors
		////////////////////////////////////////////////////////////////////////////
		////// Constructors ////////////////////////////////////////////////////////
		////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Constructs a batch generator with an empty set.
		/// </summary>
		public BatchGenerator () =>
			batchTemplate = new List<T>();

		/// <summary>
		/// Constructs a bach generator with a specific base list. This list
		/// is then copied to an inner list.
		/// 
		/// Note: If the T's are passed by reference, the contents of the batch generator
		/// may change.
		/// </summary>
		/// <param name="batchTemplate"> </param>
		/// <example>
		///     batch(list(1, 2, 3)) = (1, 2, 3) 
		/// </example>
		public BatchGenerator (IEnumerable<T> batchTemplate) =>
			this.batchTemplate = batchTemplate.ToList();
		#endregion

		#region Public Methods
		////////////////////////////////////////////////////////////////////////////
		////// Public Methods //////////////////////////////////////////////////////
		////////////////////////////////////////////////////////////////////////////
		object IGenerator.Next() => Next();

		/// <summary>
		/// Adds a new element to the end of the bach template.
		/// </summary>
		/// <param name="batchElement"> an element to add. </param>
		public void Add(T batchElement) =>
			batchTemplate.Add(batchElement);

		/// <summary>
		/// Removes an element from the bach template.
		/// </summary>
		/// <param name="batchElement"> an element to remove</param>
		public void Remove(T batchElement) =>
			batchTemplate.Remove(batchElement);

		/// <summary>
		/// Returns the batch template.
		/// </summary>
		public IEnumerable<T> Next() => batchTemplate;
		#endregion
	}
	#endregion
}
