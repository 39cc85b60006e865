/*
 * Static entry points wrap ServiceDB.Instance calls in try/catch, log any failure and return
 * false, null or an empty list instead of throwing. AddService keeps service_list and service_info
 * in step and decides which on/off value survives when a service is registered again.
 */
namespace Com.Quavilor.TV.NotificationApp
{
	using System;
    using System.Collections.Generic;
    using Models;
    using Tizen.Applications;

	internal class ServiceManager
	{
	    /// <summary>
	    /// Registers a service in both tables. A new service_info row starts with on/off equal to
	    /// its default value; an existing row keeps its stored on/off value while every other field
	    /// is overwritten from the argument. The passed object is modified in place. A null service
	    /// throws inside the try and yields false.
	    /// </summary>
	    public static bool AddService(ServiceInfo service)
	    {		
	    	try
	    	{
		    if (!ServiceDB.Instance.IsExistServiceId(service.service_id))
		   {
			ServiceDB.Instance.InsertServiceId(service.service_id);
				NotiLogger.Info("add "+service.service_id);
		    }
		    else
		    {
		        NotiLogger.Info(service.service_id+" aleady exists");
		    }
					
		    if (!ServiceDB.Instance.IsExistService(service.service_id))
		    {
		        service.service_onoff_option = service.service_default_option;
			    ServiceDB.Instance.InsertService(service);
				NotiLogger.Info("add "+service.service_id);
		   }
			else
		    {
			//preference data exist
				service.service_onoff_option = GetOnOffOption(service.service_id);
				// This calls ServiceManager.UpdateService, which logs its own failure and returns
				// false; that result is not used here, so AddService still returns true.
				UpdateService(service);
		        NotiLogger.Info(service.service_id+" aleady exists. service has been updated");
		    }
			return true;
    		}
		    catch (Exception e)
		    {
				NotiLogger.Error("Failed to add service:" + e);
	    	}
            return false;
	    }

	    /// <summary>
	    /// Removes both table entries only when a service_info row exists; an id found only in
	    /// service_list is left in place. Returns true even when nothing was deleted.
	    /// </summary>
	    public static bool DeleteService(string serviceid)
	    {
	    	try
		{
				if (ServiceDB.Instance.IsExistService(serviceid))
				{
					NotiLogger.Info("delete service id:" + serviceid);
					ServiceDB.Instance.DeleteService(serviceid);
					ServiceDB.Instance.DeleteServiceId(serviceid);
		        }
			return true;
		}
		catch (Exception e)
		{
			NotiLogger.Error("Failed to delete service id:"+e);		
		}
		return false;
	    }

	    public static bool UpdateService(ServiceInfo service)
	    {
	    	try
	    	{
		   		ServiceDB.Instance.UpdateService(service);
                NotiLogger.Info("update "+service.service_id);
                return true;
	    	}
	    	catch(Exception e)
	    	{
				NotiLogger.Error("Failed update value:"+e);
	    	}
	    	return false;
	    }

	    public static bool UpdateItem(string serviceid, string key, string newValue)
	    {
	    	try
	    	{
		   		ServiceDB.Instance.UpdateItem(serviceid, key, newValue);
                NotiLogger.Info("update "+serviceid);
                return true;
	    	}
	    	catch(Exception e)
	    	{
				NotiLogger.Error("Failed update value:"+e);
	    	}
	    	return false;
	    }


	    /// <summary>
	    /// Reads the stored on/off text and converts it; a missing row, empty text or any exception
	    /// all give false.
	    /// </summary>
	    public static bool GetOnOffOption(string serviceid)
	    {
		try
		{
			//preference data exist
			string val = ServiceDB.Instance.GetItem(serviceid, "service_onoff_option");
			if (!String.IsNullOrEmpty(val))
			{				
				NotiLogger.Info("option:"+val);
				return ServiceDB.StringToBoolean(val);
			}
				
		}
		catch(Exception e)
		{
			NotiLogger.Error("Failed to get on/off option:"+e);
		}
			//service data not exist
		return false;
	    }


	    public static ServiceInfo GetService(string serviceid)
	    {
	    	try
		{
                NotiLogger.Info(serviceid ?? "");
			ServiceInfo service = ServiceDB.Instance.GetService(serviceid);
			if (service == null)
			{
                NotiLogger.Error("Not found");
			}
			return service;
		}
		catch(Exception e)
		{
			NotiLogger.Error("Failed to get service info:"+e);
		}
		return null;
	    }


	    /// <summary>
	    /// An error and an empty table both return an empty list.
	    /// </summary>
	    public static List<ServiceInfo> GetServicesList()
	    {
	    	try
		{
			return ServiceDB.Instance.GetServices();
		}
		catch(Exception e)
		{
			NotiLogger.Error("Failed to get service info:"+e);
		}
		return new List<ServiceInfo>();
	    }

	    public static bool IsExistService(string serviceid)
	    {
	    	try
		{
			return ServiceDB.Instance.IsExistService(serviceid);
		}
		catch(Exception e)
		{
			NotiLogger.Error("Failed to get service info:"+e);
		}
		return false;
	    }
        
	}
}
