using Tizen;
using System;
using System.Collections.Generic;
using static SmartView.Search;

namespace SmartView
{
	/// <summary>
	/// Provides a set of methods and properties which enable the searching.
	/// </summary>
	/// <remarks> Since 5.0</remarks>
	/// <since_tizen> 6 </since_tizen>
	/// <feature>http://tizen.org/feature/network.wifi</feature>
	public abstract class SearchProvider
	{
		/// <summary>
        /// The received Service list.
        /// </summary>
		private List<Service> services = new List<Service>();

		/// <summary>
        /// The discovered TV by BLE.
        /// </summary>
		protected List<string> TVListOnlyBle = new List<string>();
		/// <summary>
		/// Tag string for the Log calls in this class.
		/// </summary>
		private const string LogTag = "smartviewsdk-api";

		/// <summary>
		/// Gets or sets a value indicating whether Search Provider state whether searching or not.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public bool Searching { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether Search Provider for searching the service.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public ISearchListener SearchListener { get; set; }
		
		// Privilege Checker
	    private static PrivilegeUtil privTest = new PrivilegeUtil();

		/// <summary>
		/// Initializes a SearchProvider class, checks privilege.
		/// </summary>
		/// <exception cref="MethodAccessException">Method Access Exception.</exception>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public SearchProvider()
	    {
		    try	{
			    // Providers built with the parameterless constructor check the privilege; the
			    // constructor taking a listener does not.
			    privTest.PrivilegeChecker();
		    } catch (MethodAccessException e) {
			    throw e; //for external exception need to throw
		    }
        }

		/// <summary>
		/// Initializes a SearchProvider class.
		/// </summary>
		/// <param name="searchListener">The SearchListener.</param>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public SearchProvider(ISearchListener searchListener)
		{
			SearchListener = searchListener;
		}
		
		/// <summary>
		/// Starts the search for services.
		/// </summary>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		/// <remarks> Since 5.0</remarks>
		public abstract void Start();

		/// <summary>
		/// Stops the search for services.
		/// </summary>
		/// <returns>Stop status as bool.</returns>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		/// <remarks> Since 5.0</remarks>
		public abstract bool Stop();

		/// <summary>
		/// Gets the discovered services.
		/// </summary>
		/// <returns> List<service>.</returns>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public List<Service> GetServices()
		{
			// Returns the live list; callers that iterate it may race with AddService or
			// SetServices on other threads.
			return services;
		}

		/// <summary>
		/// Sets the services.
		/// </summary>
		/// <param name="services">List of Service.</param>
		/// <remarks> Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		protected void SetServices(List<Service> services)
		{
		    lock (this.services) {
		        // ClearServices locks the same list again; re-entering a lock on the same thread
		        // is allowed, so this does not deadlock.
		        ClearServices();
		        // A null argument just leaves the list empty.
		        if (services != null)
		        {
		            this.services.AddRange(services);
		        }
		    }
		}

		/// <summary>
		/// Adds the individual service to list of services.
		/// </summary>
		/// <param name="service">The Service to be added.</param>
		/// <remarks> Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		protected void AddService(Service service)
		{
			if (service == null)
			{
				return;
			}
			bool added = false;
			lock (services) {
				if (!services.Contains(service))
				{
					services.Add(service);
					added = true;
				}
			}

			// Listener is called outside the lock and only for a newly added service, so a
			// repeated report of the same service does not call OnFound again.
			if (added && SearchListener != null)
			{
				Log.Fatal(LogTag, $"on found call for {service.Uri}");
				SearchListener.OnFound(service);
			}
		}

		/// <summary>
		/// Removes the individual service to list of services.
		/// </summary>
		/// <param name="service">The Service.</param>
		/// <remarks> Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		public void RemoveService(Service service)
		{
			if (service == null)
			{
				return;
			}
			lock (services) {
				services.Remove(service);
			}
		}

        /// <summary>
        /// Removes service and notify to SearchProvider.
        /// </summary>
        /// <param name="service">The Service.</param>
        /// <remarks> Since 5.0</remarks>
        /// <since_tizen> 6 </since_tizen>
        /// <feature>http://tizen.org/feature/network.wifi</feature>
		public void RemoveServiceAndNotify(Service service)
		{
			if (service == null)
			{
				return;
			}
			// Listener is told even if the service was not in this provider's list; Search filters
			// repeats through its own list.
			RemoveService(service);
			if (SearchListener != null)
			{
				SearchListener.OnLost(service);
			}
		}

        /// <summary>
        /// Clears all the services from the list of services.
        /// </summary>
        /// <since_tizen> 6 </since_tizen>
        /// <feature>http://tizen.org/feature/network.wifi</feature>
		protected void ClearServices()
		{
			lock (services) {
				services.Clear();
			}
		}

		/// <summary>
		/// Gets the service by identifier.
		/// </summary>
		/// <param name="id">The id of Service.</param>
		/// <returns>Service.</returns>
		/// <remarks> Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		protected Service GetServiceById(string id)
		{
			// Reads under the services lock; Id must be non-null on every stored service
			// or Equals throws.
			lock (services) {
				foreach (var service in services)
				{
					if (service.Id.Equals(id))
					{
						return service;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the service by IP address.
		/// </summary>
		/// <param name="ip">The IP.</param>
		/// <returns>Service.</returns>
		/// <remarks> Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		internal Service GetServiceByIP(string ip)
		{
			lock (services) {
				foreach (var service in services)
				{
					// Compares only the URI host, so a given address string matches the first service
					// on that host whatever the port.
					if (service.Uri.Host.Equals(ip))
					{
						return service;
					}
				}
			}
			return null;
		}
		

		/// <summary>
		/// Adds the tv only ble.
		/// </summary>
		/// <param name="nameOfTV">The name of tv.</param>
		/// <remarks> Since 5.0</remarks>
		/// <since_tizen> 6 </since_tizen>
		/// <feature>http://tizen.org/feature/network.wifi</feature>
		protected void AddTVOnlyBle(string nameOfTV)
		{
			if (nameOfTV == null)
			{
				return;
			}
			bool added = false;
			lock (TVListOnlyBle)
			{
				if (!TVListOnlyBle.Contains(nameOfTV))
				{
					TVListOnlyBle.Add(nameOfTV);
					added = true;
				}
			}
			// Called outside the lock and only for a name seen for the first time.
			if (added && SearchListener != null)
			{
				SearchListener.OnFoundOnlyBLE(nameOfTV);
			}
		}

        /// <summary>
        /// Checks if the mentioned search is valid.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>True if object is equal otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Two providers are equal when they share a concrete type, so List.Remove and Contains
			// treat any two instances of one class as the same; obj must be non-null.
			return GetType().FullName.Equals(obj.GetType().FullName);
		}
	}
}
