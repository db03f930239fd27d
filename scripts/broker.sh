#!/usr/bin/env bash
# Installs (once) and starts the RabbitMQ broker on 127.0.0.1:5672 (guest/guest), then waits until it answers.
set -eu
if ! command -v rabbitmq-server >/dev/null 2>&1; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq rabbitmq-server >/dev/null
fi
if ! rabbitmqctl -q status >/dev/null 2>&1; then
  (RABBITMQ_NODE_IP_ADDRESS=127.0.0.1 rabbitmq-server >/tmp/rabbitmq.log 2>&1 &)
  for i in $(seq 1 60); do rabbitmqctl -q status >/dev/null 2>&1 && break; sleep 1; done
fi
rabbitmqctl -q status >/dev/null
