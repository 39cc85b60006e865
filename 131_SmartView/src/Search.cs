using Tizen;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SmartView
{
	/// <summary>
	/// This class searches services based on DIAL.
	/// </summary>
	/// <since_tizen> 6 </since_tizen>
	public partial class Search
	{
		/// <summary>
		/// Tag strings passed to Log calls; LogTag is the one the shown methods in this file use.
		/// </summary>
		private const string TAG = "Search";
		private const string LogTag = "smartviewsdk-api";
		/// <summary>
		/// Single shared instance created lazily by GetInstance; the Search constructor is private
		/// so callers must go through it.
		/// </summary>
		private static Search instance = null;
		private const int SERVICE_CHECK_TImeOUT = 2000;
		/// <summary>
		/// Providers also serve as the lock object for provider list changes; StartDiscovery and
		/// StopDiscovery iterate this list without taking that lock.
		/// </summary>
		private List<SearchProvider> providers = new List<SearchProvider>();
		/// <summary>
		/// Providers asked to be removed while still searching; they are dropped once the last
		/// provider reports stop.
		/// </summary>
		private List<SearchProvider> RemovedProviders = new List<SearchProvider>();
		private bool StartingBle = false;
		private bool StoppingBle = false;
		/// <summary>
		/// Set when RemoveAllProviders is called during a search, so the clear is deferred to the
		/// final OnStop.
		/// </summary>
		private bool clearProviders = false;
		private List<Service> services = new List<Service>();
		/// <summary>
		/// Counts down from the provider count; the start listener is told only when every provider
		/// has called OnStart.
		/// </summary>
		private int onStartNotified = 0;
		/// <summary>
		/// Counts down from the provider count; the stop listener and deferred removals run when it
		/// reaches zero or below.
		/// </summary>
		private int numRunning = 0;
		private ISearchListener searchListener;

		private static PrivilegeUtil privTest = new PrivilegeUtil();

		/// <summary>
		/// An interface for listening onStart callback of Search.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public IOnStartListener OnStartListener { get; set; }

		/// <summary>
		/// An interface for listening onStop callback of Search.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public IOnStopListener OnStopListener { get; set; }

		/// <summary>
		/// An interface for listening onFound callback of Search.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public IOnServiceFoundListener OnServiceFoundListener { get; set; }

		/// <summary>
		/// An interface for listening onLost callback of Search.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public IOnServiceLostListener OnServiceLostListener { get; set; }

		/// <summary>
		/// An interface for listening onBleFound callback of Search.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public IOnBleFoundListener OnBleFoundListener { get; set; }

		/// <summary>
		/// The interface for listening about starting the Search.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public interface IOnStartListener
		{
			/// <summary>
			/// Defines the behavior when the Search starts.
			/// </summary>
			/// <since_tizen> 6 </since_tizen>
			/// <feature>http://tizen.org/feature/network.wifi</feature>
			void OnStart();
		}

		/// <summary>
		/// The interface for listening about stopping the Search.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public interface IOnStopListener
		{
			/// <summary>
			/// Defines the behavior when the Search stops.
			/// </summary>
			/// <since_tizen> 6 </since_tizen>
			/// <feature>http://tizen.org/feature/network.wifi</feature>
			void OnStop();
		}

		/// <summary>
		/// The interface for listening about finding the service.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public interface IOnServiceFoundListener
		{
			/// <summary>
			/// Defines the behavior when the service is discovered.
			/// </summary>
			/// <param name="service">The discovered Service.</param>
		    /// <since_tizen> 6 </since_tizen>
		    /// <feature>http://tizen.org/feature/network.wifi</feature>
			void OnFound(Service service);
		}

		/// <summary>
		/// The interface for listening about losing the service.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public interface IOnServiceLostListener
		{
			/// <summary>
			/// Defines the behavior when the service is missing.
			/// </summary>
			/// <param name="service">The lost Service.</param>
			/// <since_tizen> 6 </since_tizen>
			/// <feature>http://tizen.org/feature/network.wifi</feature>
			void OnLost(Service service);
		}

		/// <summary>
		/// The interface for searching the services belonging only to BLE.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public interface IOnBleFoundListener
		{
			/// <summary>
			/// Defines the behavior when the service is searched in BLE way.
			/// </summary>
			/// <param name="nameOfTv">The discovered service name.</param>
			/// <since_tizen> 6 </since_tizen>
			/// <feature>http://tizen.org/feature/network.wifi</feature>
			void OnFoundOnlyBLE(string nameOfTv);
		}

		/// <summary>
		/// Initializes the Search and its internal listener.
		/// </summary>
		private Search()
		{
			// Providers report to this internal listener, which aggregates per-provider events
			// before calling the public listeners.
			searchListener = new ServiceSearchListener(this);
		}

		/// <returns>Search instance.</returns>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public static Search GetInstance()
	    {
		    try {
			    // Runs on every call, not just the first, so a missing privilege raises
			    // MethodAccessException even after the instance exists.
			    privTest.PrivilegeChecker();
			    // No lock around this check, so two first calls on different threads could each
			    // construct a Search.
			    if (instance == null)
			    {
				    instance = new Search();
			    }
			    return instance;
		    } catch (MethodAccessException ea) {
			    Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
			    throw ea;
		    }
        }

		/// <summary>
		/// Provides the searching status.
		/// </summary>
		/// <returns>
		/// If the Search class is searching - true, otherwise - false.
		/// </returns>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public bool IsSearching()
		{
			// True if any single provider is still searching; an empty list gives false.
			foreach (var provider in providers)
			{
				if (provider.Searching)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Provides the state of searching for the services supporting BLE.
		/// </summary>
		/// <returns>
		/// If the Search class is searching - true, otherwise - false.
		/// </returns>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public bool IsSearchingBle()
		{
			return false;
		}

		/// <summary>
		/// Starts search for services.
		/// It returns False if it's searching for services.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public bool Start()
		{
			// A second Start while any provider is searching returns false and leaves the running
			// search alone.
			if (IsSearching())
			{
				return false;
			}
			else
			{
				StartDiscovery();
				return true;
			}
		}
		
		/// <summary>
		/// Stops search for services.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public bool Stop()
		{
			StopDiscovery();
			return true;
		}

		/// <summary>
		/// Checks whether searching by BLE is supported.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public bool IsSupportBle()
		{
			return false;
		}

		/// <summary>
		/// Searches for the services supporting BLE.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public bool StartUsingBle()
		{
			return false;
		}

		/// <summary>
		/// Stops search for services supporting BLE.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public bool StopUsingBle()
		{
			return true;
		}

		/// <summary>
		/// Gets discovered services.
		/// </summary>
		/// <returns>List of services.</returns>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public List<Service> GetServices()
		{
			// Returns the live list rather than a copy; it is cleared on each StartDiscovery and
			// changed under lock(services).
			return services;
		}

		/// <summary>
		/// Adds the protocols used for searching the services.
		/// If there is no protocol, SSDP is set by default.
		/// </summary>
		/// <param name="provider">The SearchProvider to be added.</param>
        /// <exception cref="NullReferenceException">Thrown when Provider is null.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public void AddProvider(SearchProvider provider)
		{
			if (provider == null)
			{
				throw new System.NullReferenceException();
			}
			// The listener is set here so results from a provider added after construction still
			// reach this Search.
			lock (providers)
			{
				providers.Add(provider);
				provider.SearchListener = searchListener;
			}
		}

		/// <summary>
		/// Removes the protocol used for searching the services.
		/// </summary>
		/// <param name="provider">The SearchProvider to be removed.</param>
		/// <returns>True if this list contained the specified element.</returns>
        /// <exception cref="NullReferenceException">Thrown when Provider is null.</exception>
		/// <remarks> Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public bool RemoveProvider(SearchProvider provider)
		{
            lock (providers)
            {
                if (provider == null)
                {
                    throw new System.NullReferenceException();
                }
                // A provider that is idle is removed now; one still searching is queued and this
                // call returns false.
                if (provider.Searching == false)
                {
                    return providers.Remove(provider);
                }
                else
                {
                    RemovedProviders.Add(provider);
                }
            }
			return false;
		}

		/// <summary>
		/// Process the removed protocol of searching.
		/// </summary>
		private void ProcessRemovedProviders()
		{
			lock (providers)
			{
				if (RemovedProviders.Count != 0)
				{
					// Iterates over a copy because entries are removed from RemovedProviders
					// inside the loop.
					List<SearchProvider> temp = new List<SearchProvider>(RemovedProviders);
					foreach (SearchProvider sp in temp)
					{
						// Providers still searching stay queued for a later pass.
						if (!sp.Searching)
						{
							if (providers.Remove(sp))
							{
								RemovedProviders.Remove(sp);
							}
						}
					}
				}
			}
		}

		/// <summary>
		///  Removes all the protocol setted to SearchProvider.
		/// </summary>
		/// <remarks> Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public void RemoveAllProviders()
		{
			lock (providers)
			{
				// Reset first so an earlier deferred request does not linger once the list can be
				// cleared right away.
				clearProviders = false;
				if (!IsSearching())
				{
					providers.Clear();
				}
				else
				{
					clearProviders = true;
				}
			}
		}

		/// <summary>
		/// Start the protocols of SearchProvider.
		/// </summary>
		private void StartDiscovery()
		{
			// With no provider set, an SSDP-style finder from MSFServiceFinder is added as the
			// default.
			if (providers.Count == 0) {
		     	providers.Add(MSFServiceFinder.Create(searchListener));
		  	 }
			services.Clear();
			// Both counters start at the provider count; for example three providers need three
			// OnStart calls before OnStartListener fires.
			onStartNotified = numRunning = providers.Count;
			foreach (var provider in providers)
			{
				// Each provider starts on its own task; OnStart is reported even if the start
				// fails, and a provider that is not searching afterwards also reports OnStop so
				// numRunning can still reach zero.
				Task.Run(()=> 
				{
					provider.Start();
					searchListener.OnStart();
					if (!provider.Searching)
					{
						searchListener.OnStop();
					}
				});
				
			}
		}

		
		/// <summary>
		///  Stops the protocols of SearchProvider.
		/// </summary>
		private void StopDiscovery()
		{
			foreach (var provider in providers)
			{
				Task.Run(()=> 
				{
					// OnStop is counted only when the provider confirms the stop, which drives
					// numRunning toward zero.
					var isStop = provider.Stop();
					if(isStop)
					{
						searchListener.OnStop();
					}
				});
			}
		}

		/// <summary>
		///  Starts the protocol that related to BLE.
		/// </summary>
		private void StartDiscoveryUsingBle()
		{
		}

		
		/// <summary>
		///  Stops the protocol that related to BLE.
		/// </summary>
		private void StopDiscoveryUsingBle()
		{
		}

		/// <summary>
		/// Implementation of SearchListener.
		/// </summary>
		private class ServiceSearchListener : ISearchListener, IOnStartListener,
									  IOnStopListener, IOnServiceFoundListener, IOnServiceLostListener, IOnBleFoundListener
		{
			private Search search = null;

		    /// <summary>
		    /// Initialize all the variable.
		    /// </summary>
	        /// <since_tizen> 6 </since_tizen>
	        /// <feature>http://tizen.org/feature/network.wifi</feature>
		    public ServiceSearchListener(Search search)
			{
				this.search = search;
			}

		    /// <summary>
		    /// Add service to search list.
		    /// </summary>
	        /// <since_tizen> 6 </since_tizen>
	        /// <feature>http://tizen.org/feature/network.wifi</feature>
		    public void OnFound(Service service)
			{
				// Only a service not already in the list is passed on, so duplicates from several
				// providers give one OnFound.
				if (search.AddService(service))
				{
					if(this.search.OnServiceFoundListener != null)
					{
						// The public listener runs on a new foreground thread so provider code is
						// not blocked by user callbacks; the listener is checked again inside
						// because it may be cleared meanwhile.
						Thread th = new Thread(()=> 
						{
							if (search.OnServiceFoundListener != null)
							{
								search.OnServiceFoundListener.OnFound(service);
							}
						});
						th.IsBackground = false;
						th.Start();
					}
					else
					{
						Log.Fatal(LogTag, "Null not set by process");
					}
				}
			}

			/// <summary>
			/// Remove service callback.
			/// </summary>
			/// <since_tizen> 6 </since_tizen>
			/// <feature>http://tizen.org/feature/network.wifi</feature>
			public void OnLost(Service service)
			{
				// Removes the service here, notifies OnServiceLostListener, then drops it from
				// every provider's own list.
				search.ValidateService(service);
			}

		    /// <summary>
		    /// Process function of the search start.
		    /// </summary>
		    /// <since_tizen> 6 </since_tizen>
		    /// <feature>http://tizen.org/feature/network.wifi</feature>
			public void OnStart()
			{
				// Decrement is atomic because provider tasks call this concurrently.
				if (Interlocked.Decrement(ref search.onStartNotified) == 0)
				{
					// Tests the internal listener, so the thread is always started once the count
					// hits zero; the OnStartListener null check inside decides whether anything is
					// called.
					if (search.searchListener != null)
					{
						Thread th = new Thread(()=> 
						{
							if (search.OnStartListener != null)
							{
								search.OnStartListener.OnStart();
							}
						});
						th.IsBackground = false;
						th.Start();
					}
				}
			}

		    /// <summary>
		    /// Process function of the search stop.
		    /// </summary>
		    /// <since_tizen> 6 </since_tizen>
		    /// <feature>http://tizen.org/feature/network.wifi</feature>
			public void OnStop()
			{
				// Uses <= 0 so extra OnStop calls after the count hits zero still run the final
				// handling.
				if (Interlocked.Decrement(ref search.numRunning) <= 0)
				{
					// A deferred RemoveAllProviders is done now; otherwise only the queued
					// individual removals are handled.
					if (search.clearProviders)
					{
						search.RemoveAllProviders();
					}
					else
					{
						search.ProcessRemovedProviders();
					}
					if(search.OnStopListener != null)
					{
						Thread th = new Thread(()=> 
						{
							if (search.OnStopListener != null)
							{
								search.OnStopListener.OnStop();
							}
						});
						th.IsBackground = false;
						th.Start();
					}
				
				}
			}

		    /// <summary>
		    /// Process function of the ble found.
		    /// </summary>
		    /// <since_tizen> 6 </since_tizen>
		    /// <feature>http://tizen.org/feature/network.wifi</feature>
		    public void OnFoundOnlyBLE(string nameOfTV)
			{
            }
		}

		/// <summary>
		/// Validate the service and remove from list.
		/// </summary>
		private void ValidateService(Service service)
		{
			RemoveAndNotify(service);
			foreach (var provider in providers)
			{
				provider.RemoveService(service);
			}
		}

		/// <summary>
		/// Adds the service to service list.
		/// </summary>
		private bool AddService(Service service)
		{
			if (service == null)
				return false;
			lock (services)
			{
				// Contains relies on Service.Equals, so a service matching on id, name, type, uri
				// and version counts as a duplicate.
				if (!services.Contains(service))
				{
					services.Add(service);

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Removes the service form service list.
		/// </summary>
		private bool RemoveService(Service service)
		{
			if (service == null)
				return false;
			lock (services)
			{
				return services.Remove(service);
			}
		}

		/// <summary>
		/// Removes the service form service list and notify the respective determining behavior in OnLost() function.
		/// </summary>
		private void RemoveAndNotify(Service service)
		{
			// Listener is told only if the service was actually in the list, so a repeated loss
			// gives one OnLost.
			if (RemoveService(service) == true)
			{
				if (OnServiceLostListener != null)
				{
                    Task.Run(() =>
                    {
                        // Checked again inside the task because the listener may be cleared before
                        // the task runs.
                        if (OnServiceLostListener != null)
                        {
                            OnServiceLostListener.OnLost(service);
                        }
                    });
				}
			}
		}
	}
}
